/*
 * Runs a side feature animation over a list of symbols as an IEnumerator coroutine and exposes its
 * timing as three float values.
 */
using System.Collections;
using System.Collections.Generic;

namespace MelriRia
{
    public interface ISideExperienceAnimationRunner
    {
        IEnumerator runSideExperienceAnimation(List<MatchAnySideExperienceSymbolData> symbolList);

        /// <summary>
        /// Getters only, so callers can use these timings to schedule around the animation but
        /// cannot change them.
        /// </summary>
        float animationDuration { get; }

        float animationStartDelay { get; }

        float wildAnimationDuration { get; }
    }
}
