/*
 * Runs the sticky symbols animation and then the completion Action, after it has been given
 * machine settings and a reel system.
 */
using System;
using System.Collections.Generic;

namespace MelriRia
{
    public interface IStickySymbolAnimator
    {
        void RunStickySymbolsAnimation(List<StickySymbolsSideExperienceSymbolData> symbolsSideExperienceData, Action onCompletion);

        void SetMachineSettings(MachineSettings machineSettings);

        void setReelSystemForAnimation(ReelSystem reelsystem);
    }
}
