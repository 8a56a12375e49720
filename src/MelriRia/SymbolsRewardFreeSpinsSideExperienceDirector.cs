/*
 * Produces a SymbolsRewardFreeSpinsWin only at the BEFORE_SCATTER_DISPLAY position, and only when
 * the result set carries SYMBOLS_REWARD_FREE_SPINS result data. Every other position, and the
 * before-lines and after-lines calls, return null.
 */
using UnityEngine;

namespace MelriRia
{
    public class SymbolsRewardFreeSpinsSideExperienceDirector  : ISideExperienceDirector {
        public IWin getExperienceWinBeforeLineDisplay (ISpinResult spinResult){
            return null;
        }

        public IWin getExperienceWinAfterLines (ISpinResult spinResult){
            return null;
        }

        public IWin getExperienceWinForPosition (ISpinResult spinResult, SideExperienceWinPosition winPosition){
            if (winPosition == SideExperienceWinPosition.BEFORE_SCATTER_DISPLAY)
            {
                ISideExperienceResultData resultData = spinResult.resultSet.GetSideExperiencesResultData().Find((ISideExperienceResultData data) => { return data.type == SideExperienceDataType.SYMBOLS_REWARD_FREE_SPINS; });
                if (resultData != null)
                {
                    SymbolsRewardFreeSpinsWin win = new SymbolsRewardFreeSpinsWin();
                    // inFreeSpins is true when the spin result has free spins remaining; the found
                    // data's own flag is not read.
                    win.inFreeSpins = spinResult.freeSpins > 0;
                    return win;
                }
            }

            return null;
        }

        public void addExperienceDataToWin(ISpinResult spinResult, IWin win) { }
    }
}
