/*
 * Runs the wild path animation over symbol data, then calls onWinEnd.
 */
using System;
using System.Collections.Generic;

namespace MelriRia
{
    public interface IWildPathAnimationController
    {
        void RunWildPathAnimation(List<WildPathSideExperienceSymbolData> symbolsSideExperienceData, Action onWinEnd);
    }
}
