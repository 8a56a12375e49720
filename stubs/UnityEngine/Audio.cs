// Stand-in for the Unity engine (UnityEngine): AudioClip, AudioSource and AudioListener (plain state; nothing is heard).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        // Placeholder clips hold no sound.
        public float length => 0f;
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        int playedFrame = -1;

        // Placeholder clips last no time: a source plays while it loops, else only in the frame it started.
        public bool isPlaying => playedFrame >= 0 && (loop || playedFrame == Time.frameCount);

        public void Play() => playedFrame = clip != null ? Time.frameCount : -1;
        public void Stop() => playedFrame = -1;
        public void PlayOneShot(AudioClip clip) { }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        internal static void Reset() => volume = 1f;
    }
}
