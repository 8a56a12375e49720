// Stand-in for 2D Toolkit (tk2d): tk2dUIProgressBar, holds a progress value.
using UnityEngine;

/// <summary>A progress bar; Value is kept within 0..1 (nothing is drawn).</summary>
public class tk2dUIProgressBar : MonoBehaviour
{
    [SerializeField] float percent;

    public float Value
    {
        get { return percent; }
        set { percent = Mathf.Clamp01(value); }
    }
}
