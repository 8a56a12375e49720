// Stand-in for Spine (spine-csharp): TrackEntry, one animation set or queued on a track.
namespace Spine
{
    /// <summary>
    /// What plays on a track. No skeleton data ships, so an animation is known by its name only
    /// and lasts the AnimationState's AnimationDuration.
    /// </summary>
    public class TrackEntry
    {
        internal TrackEntry(int trackIndex, string animationName, bool loop, float delay, float duration)
        {
            TrackIndex = trackIndex;
            AnimationName = animationName;
            Loop = loop;
            Delay = delay;
            Duration = duration;
        }

        public int TrackIndex { get; private set; }
        public string AnimationName { get; private set; }
        public bool Loop { get; set; }

        /// <summary>Seconds after the previous entry started that this one starts (queued entries).</summary>
        public float Delay { get; set; }

        /// <summary>Seconds of one pass of the animation.</summary>
        public float Duration { get; private set; }

        /// <summary>Seconds since this entry started playing.</summary>
        public float Time { get; internal set; }

        /// <summary>The entry queued to play after this one, or null.</summary>
        public TrackEntry Next { get; internal set; }

        /// <summary>True once a non-looping entry has played through.</summary>
        public bool IsComplete { get { return !Loop && Time >= Duration; } }

        public override string ToString() { return AnimationName; }
    }
}
