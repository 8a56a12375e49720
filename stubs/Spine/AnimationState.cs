// Stand-in for Spine (spine-csharp): AnimationState, which animation plays on each track, with a queue.
using System.Collections.Generic;

namespace Spine
{
    /// <summary>
    /// Records what plays: SetAnimation replaces a track's entry and its queue, AddAnimation queues
    /// after the last entry, Update advances time and moves to a queued entry once its delay has
    /// passed. A non-looping entry with nothing queued stays on the track, complete. Nothing is posed
    /// or drawn; every animation lasts AnimationDuration seconds (there is no skeleton data).
    /// </summary>
    public class AnimationState
    {
        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public float AnimationDuration { get; set; } = 1f;

        /// <summary>The entry playing on the track, or null.</summary>
        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex >= 0 && trackIndex < tracks.Count ? tracks[trackIndex] : null;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry(trackIndex, animationName, loop, 0f, AnimationDuration);
            while (tracks.Count <= trackIndex) tracks.Add(null);
            tracks[trackIndex] = entry;
            return entry;
        }

        /// <summary>
        /// Queues the animation after the track's last entry. A delay of 0 or less counts from the
        /// end of that entry's pass (delay + its duration), as in Spine; on an empty track it plays at once.
        /// </summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry last = GetCurrent(trackIndex);
            if (last == null) return SetAnimation(trackIndex, animationName, loop);
            while (last.Next != null) last = last.Next;
            if (delay <= 0f) delay += last.Duration;
            var entry = new TrackEntry(trackIndex, animationName, loop, delay, AnimationDuration);
            last.Next = entry;
            return entry;
        }

        public void ClearTracks() { tracks.Clear(); }

        public void ClearTrack(int trackIndex)
        {
            if (trackIndex >= 0 && trackIndex < tracks.Count) tracks[trackIndex] = null;
        }

        public void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry current = tracks[i];
                if (current == null) continue;
                current.Time += delta;
                while (current.Next != null && current.Time >= current.Next.Delay)
                {
                    TrackEntry next = current.Next;
                    next.Time = current.Time - next.Delay;
                    current = next;
                }
                tracks[i] = current;
            }
        }
    }
}
