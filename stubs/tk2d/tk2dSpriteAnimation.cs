// Stand-in for 2D Toolkit (tk2d): tk2dSpriteAnimation, a library of animation clips.
using UnityEngine;

/// <summary>The clips an animator can play, found by name.</summary>
public class tk2dSpriteAnimation : MonoBehaviour
{
    public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

    /// <summary>The first clip of that name, or null.</summary>
    public tk2dSpriteAnimationClip GetClipByName(string name)
    {
        if (clips != null)
            foreach (tk2dSpriteAnimationClip clip in clips)
                if (clip != null && clip.name == name) return clip;
        return null;
    }
}
