/*
 * Symbols-to-wild animation: setup with settings, then coroutines at spin start and end, with a
 * stop-spin flag.
 */
using System.Collections;

namespace MelriRia
{
    public interface ISymbolsToWildSideExperienceAnimationController
    {
        void Setup(MachineSettings settings);

        IEnumerator OnSpinStart();

        IEnumerator OnSpinEnd(SymbolsToWildSideExperienceWin win, bool wasStopSpinPressed);
    }
}
