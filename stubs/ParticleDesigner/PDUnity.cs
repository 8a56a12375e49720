// Stand-in for Particle Designer for Unity (71Squared): PDUnity, a particle emitter.
using UnityEngine;

namespace SeventyOneSquared
{
    /// <summary>An emitter. Particles are not simulated (nothing is drawn), so reset has nothing to restart.</summary>
    public class PDUnity : MonoBehaviour
    {
        public void reset() { }
    }
}
