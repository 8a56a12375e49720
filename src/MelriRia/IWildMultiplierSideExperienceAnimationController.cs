/*
 * Wild multiplier animation: settings, a spin start hook, and a spin end hook that takes a
 * completion callback.
 */
using System;

namespace MelriRia
{
    public interface IWildMultiplierSideExperienceAnimationController
    {
        void SetMachineSettings(MachineSettings settings);

        void OnSpinEndEvent(WildMultiplierSideExperienceWin win, Action onComplete);

        void OnSpinStartEvent();
    }
}
