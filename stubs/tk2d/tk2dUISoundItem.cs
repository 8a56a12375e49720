// Stand-in for 2D Toolkit (tk2d): tk2dUISoundItem, plays a sound when its item is clicked.
using UnityEngine;

/// <summary>Plays clickButtonSound through tk2dUIAudioManager on each click of its item.</summary>
public class tk2dUISoundItem : tk2dUIBaseItemControl
{
    public AudioClip clickButtonSound;

    void OnEnable()
    {
        if (Item != null) Item.OnClick += PlayClick;
    }

    void OnDisable()
    {
        if (Item != null) Item.OnClick -= PlayClick;
    }

    void PlayClick()
    {
        if (clickButtonSound != null) tk2dUIAudioManager.Instance.Play(clickButtonSound);
    }
}
