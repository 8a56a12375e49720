/*
 * Shrinks or grows a clipped sprite's visible height by the given amount, keeping the clip
 * rectangle at origin with full width.
 */
using UnityEngine;

public class PowerBarController : MonoBehaviour, IPowerBar
{
    public tk2dClippedSprite powerBarFill; 

    public void LowerBar(float amount)
    {
        powerBarFill.ClipRect = new Rect (0, 0, 1, powerBarFill.ClipRect.height - amount);
    }

    public void RaiseBar(float amount)
    {
        powerBarFill.ClipRect = new Rect(0, 0, 1, powerBarFill.ClipRect.height + amount);
    }
}
