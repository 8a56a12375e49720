namespace MelriRia
{
    /// <summary>
    /// Minimal play, stop and query contract, so callers do not depend on a concrete particle type.
    /// </summary>
    public interface IParticleSystem
    {
        void Play();

        void Stop();

        bool isPlaying();
    }
}
