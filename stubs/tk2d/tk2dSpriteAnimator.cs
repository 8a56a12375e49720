// Stand-in for 2D Toolkit (tk2d): tk2dSpriteAnimator, plays clips over engine time and finishes them.
//
// Choices: clips come from the Library (a tk2dSpriteAnimation). A clip name the library lacks,
// and Play() with no library clip at all, get a made-up one-second Once clip of that name (one
// frame at 1 fps), kept for later calls, so the game's wait for AnimationCompleted still ends.
// Play restarts the clip from its first frame, even when it is already playing.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
    [SerializeField] tk2dSpriteAnimation library;
    [SerializeField] int defaultClipId;
    public bool playAutomatically;

    /// <summary>Raised when an Once or Single clip has played through (never for repeating clips or Stop).</summary>
    public event Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

    tk2dSpriteAnimationClip currentClip;
    float clipTime;
    bool playing;
    int shownFrame = -1;
    readonly List<tk2dSpriteAnimationClip> madeUpClips = new List<tk2dSpriteAnimationClip>();

    public tk2dSpriteAnimation Library { get { return library; } set { library = value; } }

    public tk2dSpriteAnimationClip DefaultClip
    {
        get
        {
            if (library != null && library.clips != null && defaultClipId >= 0 && defaultClipId < library.clips.Length && library.clips[defaultClipId] != null)
                return library.clips[defaultClipId];
            return MadeUpClip("Default");
        }
    }

    public tk2dSpriteAnimationClip CurrentClip { get { return currentClip; } }

    public bool Playing { get { return playing; } }

    public bool IsPlaying(string name) { return playing && currentClip.name == name; }

    /// <summary>Index of the frame now shown in the current clip.</summary>
    public int CurrentFrame { get { return Math.Max(shownFrame, 0); } }

    /// <summary>The library's clip of that name; an unknown name gives the made-up one-second clip.</summary>
    public tk2dSpriteAnimationClip GetClipByName(string name)
    {
        tk2dSpriteAnimationClip clip = library != null ? library.GetClipByName(name) : null;
        return clip ?? MadeUpClip(name);
    }

    void Start()
    {
        if (playAutomatically) Play(DefaultClip);
    }

    /// <summary>Plays the current clip again, or the default clip when none has played.</summary>
    public void Play() { Play(currentClip ?? DefaultClip); }

    public void Play(string name) { Play(GetClipByName(name)); }

    public void Play(tk2dSpriteAnimationClip clip)
    {
        if (clip == null)
        {
            Debug.LogError(name + ": tk2dSpriteAnimator.Play got no clip");
            return;
        }
        currentClip = clip;
        clipTime = 0f;
        playing = true;
        shownFrame = -1;
        ShowFrame(0);
    }

    /// <summary>Stops where it is; AnimationCompleted is not raised.</summary>
    public void Stop() { playing = false; }

    void Update()
    {
        if (!playing) return;
        clipTime += Time.deltaTime;
        tk2dSpriteAnimationClip clip = currentClip;
        if (clip.Ends && clipTime >= clip.Duration)
        {
            ShowFrame(clip.FrameCount - 1);
            playing = false;
            if (AnimationCompleted != null) AnimationCompleted(this, clip);
            return;
        }
        ShowFrame(clip.fps > 0f ? (int)(clipTime * clip.fps) % clip.FrameCount : 0);
    }

    /// <summary>Puts the frame's sprite on this object's tk2dBaseSprite, when the frame names one.</summary>
    void ShowFrame(int index)
    {
        if (index == shownFrame) return;
        shownFrame = index;
        tk2dSpriteAnimationFrame frame = currentClip.frames != null && index < currentClip.frames.Length ? currentClip.frames[index] : null;
        if (frame == null || frame.spriteCollection == null) return;
        tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
        if (sprite == null) return;
        sprite.Collection = frame.spriteCollection;
        sprite.SetSprite(frame.spriteId);
    }

    tk2dSpriteAnimationClip MadeUpClip(string name)
    {
        tk2dSpriteAnimationClip clip = madeUpClips.Find(c => c.name == name);
        if (clip == null)
        {
            clip = new tk2dSpriteAnimationClip(name, 1, 1f, tk2dSpriteAnimationClip.WrapMode.Once);
            madeUpClips.Add(clip);
        }
        return clip;
    }
}
