/*
 * Gathers the Genie data from every symbol of a spin's result set. When at least one symbol was
 * changed into a Genie wild, it wraps that data in a GenieSideExperienceWin to show before line
 * wins; otherwise, and at every other position, it reports no win.
 */
using System.Collections.Generic;

namespace MelriRia
{
    public class GenieSideExperienceDirector : ISideExperienceDirector
    {
        public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult)
        {
            var symbolsList = new List<ResultSymbolData>(spinResult.resultSet.actualSymbolsArray.getResultSymbolsList());
            var changedSE = new List<GenieSideExperienceSymbolData>();
            var allSE = new List<GenieSideExperienceSymbolData>();
            foreach (var symbol in symbolsList)
            {
                foreach (var sideExp in symbol.sideExperiences)
                {
                    if (sideExp.type == SideExperienceDataType.GENIE_SIDE_EXPERIENCE)
                    {
                        var genieSideExperience = (GenieSideExperienceSymbolData)sideExp;
                        allSE.Add(genieSideExperience);
                        if (genieSideExperience.IsNeedsToBeChanged)
                        {
                            changedSE.Add(genieSideExperience);
                        }
                    }
                }
            }

            // A spin with Genie data but no changed symbol yields null; the win amount is the
            // spin's side-experience total, not a value computed here.
            if (changedSE.Count > 0)
            {
                return new GenieSideExperienceWin(spinResult.sideExperincesWins, changedSE, allSE);
            }

            return null;
        }

        public IWin getExperienceWinAfterLines(ISpinResult spinResult)
        {
            return null;
        }

        public void addExperienceDataToWin(ISpinResult spinResult, IWin win)
        {
            //do nothing
        }

        public IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition)
        {
            return null;
        }
    }
}
