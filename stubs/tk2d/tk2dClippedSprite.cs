// Stand-in for 2D Toolkit (tk2d): tk2dClippedSprite, a sprite showing a part of itself.
using UnityEngine;

/// <summary>ClipRect is the shown part in 0..1 sprite coordinates; GetBounds covers just that part.</summary>
public class tk2dClippedSprite : tk2dBaseSprite
{
    [SerializeField] Vector2 _clipBottomLeft = new Vector2(0f, 0f);
    [SerializeField] Vector2 _clipTopRight = new Vector2(1f, 1f);

    public Rect ClipRect
    {
        get { return new Rect(_clipBottomLeft.x, _clipBottomLeft.y, _clipTopRight.x - _clipBottomLeft.x, _clipTopRight.y - _clipBottomLeft.y); }
        set
        {
            _clipBottomLeft = new Vector2(value.x, value.y);
            _clipTopRight = new Vector2(value.x + value.width, value.y + value.height);
        }
    }

    public override Bounds GetBounds()
    {
        Vector3 size = GetUntrimmedBounds().size;
        Rect clip = ClipRect;
        var centre = new Vector3((clip.x + clip.width / 2f - 0.5f) * size.x, (clip.y + clip.height / 2f - 0.5f) * size.y, 0f);
        return new Bounds(centre, new Vector3(clip.width * size.x, clip.height * size.y, 0f));
    }
}
