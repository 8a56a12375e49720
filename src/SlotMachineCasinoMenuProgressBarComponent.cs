/*
 * Each frame, moves a marker along a clipped progress sprite to the edge of the fill, and hides it
 * when the bar is empty or full.
 */
using UnityEngine;

public class SlotMachineCasinoMenuProgressBarComponent : MonoBehaviour {
    public GameObject progressBarIndicator;
    public tk2dClippedSprite progressClippedSprite;

    private float _progressBarSpriteSizeX;
    private Vector3 _progressBarIndicatorLocalPosition;

    void Awake () {
        // Full sprite width, from twice its half extent, measured once in Awake.
        _progressBarSpriteSizeX = progressClippedSprite.GetBounds().extents.x * 2.0f;
        _progressBarIndicatorLocalPosition = progressBarIndicator.transform.localPosition;
    }

    void Update () {
        if(progressClippedSprite.ClipRect.width != 1 && progressClippedSprite.ClipRect.width != 0) {
            progressBarIndicator.SetActive(true);
            // Example: a 4-unit-wide sprite at clip width 0.25 puts the marker 1 unit to the right
            // of its starting spot.
            progressBarIndicator.transform.localPosition = _progressBarIndicatorLocalPosition + new Vector3(_progressBarSpriteSizeX * progressClippedSprite.ClipRect.width, 0, 0);
        } else {
            progressBarIndicator.SetActive(false);
        }
    }
}
