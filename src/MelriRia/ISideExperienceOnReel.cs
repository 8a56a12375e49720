/*
 * Reel-level side feature hooks: per result symbol, on reel stop, on strip list and for reset,
 * plus a check and a change made before a reel animates.
 */
using System.Collections.Generic;

namespace MelriRia
{
    public interface ISideExperienceOnReel
    {
        void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData);

        void Reset();

        void OnReelMovementStop(int reelIndex);

        /// <summary>
        /// Compares the previous and current ISpinResult for one reel index to decide whether that
        /// reel animates.
        /// </summary>
        bool shouldAnimateReel(ISpinResult previousSpinResult, ISpinResult currentSpinResult, int reelIndex);

        void modifyReelBeforeAnimation(int reelIndex, ISpinResult previousSpinResult, ISpinResult currentSpinResult);

        void HandleStripList(List<Symbol> stripList);
    }
}
