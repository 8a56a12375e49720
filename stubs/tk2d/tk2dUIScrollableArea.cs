// Stand-in for 2D Toolkit (tk2d): tk2dUIScrollableArea, holds a scroll position.
using System;
using UnityEngine;

/// <summary>
/// A scroll area: Value is the scroll position within 0..1; setting it to a new value raises
/// OnScroll. There is no dragging, so only code moves it; the content is not moved (nothing is drawn).
/// </summary>
public class tk2dUIScrollableArea : MonoBehaviour
{
    [SerializeField] float contentLength;
    float percent;

    public event Action<tk2dUIScrollableArea> OnScroll;

    public float ContentLength { get { return contentLength; } set { contentLength = value; } }

    public float Value
    {
        get { return percent; }
        set
        {
            float clamped = Mathf.Clamp01(value);
            if (clamped == percent) return;
            percent = clamped;
            if (OnScroll != null) OnScroll(this);
        }
    }

    public void SetScrollPercentWithoutEvent(float newScrollPercent) { percent = Mathf.Clamp01(newScrollPercent); }
}
