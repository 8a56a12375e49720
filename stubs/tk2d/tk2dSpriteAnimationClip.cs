// Stand-in for 2D Toolkit (tk2d): tk2dSpriteAnimationClip and tk2dSpriteAnimationFrame, a named
// run of frames played at fps.
using System;

[Serializable]
public class tk2dSpriteAnimationClip
{
    public enum WrapMode { Loop, LoopSection, Once, PingPong, RandomFrame, RandomLoop, Single }

    public string name = "Default";
    public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
    public float fps = 30f;
    public WrapMode wrapMode = WrapMode.Loop;

    public tk2dSpriteAnimationClip() { }

    public tk2dSpriteAnimationClip(string name, int frameCount, float fps, WrapMode wrapMode)
    {
        this.name = name;
        this.fps = fps;
        this.wrapMode = wrapMode;
        frames = new tk2dSpriteAnimationFrame[frameCount];
        for (int i = 0; i < frameCount; i++) frames[i] = new tk2dSpriteAnimationFrame();
    }

    /// <summary>Once and Single play through and end; every other mode repeats until stopped.</summary>
    public bool Ends { get { return wrapMode == WrapMode.Once || wrapMode == WrapMode.Single; } }

    public int FrameCount { get { return frames == null || frames.Length == 0 ? 1 : frames.Length; } }

    /// <summary>Seconds for one pass: frame count / fps (a clip without frames counts as one frame).</summary>
    public float Duration { get { return fps > 0f ? FrameCount / fps : 0f; } }
}

/// <summary>One frame: the sprite it shows, when it names one (a null collection leaves the sprite as it is).</summary>
[Serializable]
public class tk2dSpriteAnimationFrame
{
    public tk2dSpriteCollectionData spriteCollection;
    public int spriteId;
}
