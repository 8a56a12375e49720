// Stand-in for the Unity engine (UnityEngine): ParticleSystem (playing state and particle count as plain state; nothing is drawn).
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        public float duration { get; set; } = 5f;
        public bool isPlaying { get; private set; }
        public int particleCount { get; private set; }
        public Color startColor { get; set; } = Color.white;

        public void Play() => Play(true);
        public void Play(bool withChildren) => ForEach(withChildren, p => p.isPlaying = true);
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) => ForEach(withChildren, p => p.isPlaying = false);
        public void Clear() => Clear(true);
        public void Clear(bool withChildren) => ForEach(withChildren, p => p.particleCount = 0);
        /// <summary>
        /// Adds to the count with no cap, and the count never decays; in Unity, particles die after
        /// their lifetime and stay within maxParticles.
        /// </summary>
        public void Emit(int count) => particleCount += count;

        void ForEach(bool withChildren, System.Action<ParticleSystem> action)
        {
            if (!withChildren) action(this);
            else foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) action(p);
        }
    }
}
