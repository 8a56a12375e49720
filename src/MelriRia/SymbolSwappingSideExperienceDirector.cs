/*
 * Gathers every symbol-swapping entry attached to the result grid into one
 * SymbolSwappingSideExperienceWin shown before line wins, with spinResult.sideExperincesWins as
 * its amount. A spin with no marked symbol yields no win, and the other display positions never
 * yield one.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class SymbolSwappingSideExperienceDirector : ISideExperienceDirector
    {
        public void addExperienceDataToWin(ISpinResult spinResult, IWin win)
        {
        }

        public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult)
        {
            var allSymbols = spinResult.resultSet.actualSymbolsArray.getResultSymbolsList();
            var allSymbolsSideExperienceData = new List<SymbolSwappingSideExperienceSymbolData>();

            foreach (var symbol in allSymbols)
            {
                // A symbol carrying several swapping entries contributes each of them.
                foreach (var item in symbol.sideExperiences)
                {
                    if (item.type == SideExperienceDataType.SYMBOL_SWAPPING_EXPERIENCE)
                    {
                        var sideExperienceData = (SymbolSwappingSideExperienceSymbolData)item;
                        allSymbolsSideExperienceData.Add(sideExperienceData);
                    }
                }
            }

            if (allSymbolsSideExperienceData.Count > 0)
            {
                return new SymbolSwappingSideExperienceWin(spinResult.sideExperincesWins, allSymbolsSideExperienceData);
            }

            return null;
        }

        public IWin getExperienceWinAfterLines(ISpinResult spinResult)
        {
            return null;
        }

        public IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition)
        {
            return null;
        }
    }
}
