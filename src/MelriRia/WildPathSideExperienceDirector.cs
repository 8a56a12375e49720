/*
 * Turns a spin result into a wild path win before the payline display. It gathers every
 * WILD_PATH_EXPERIENCE entry from all result symbols, in symbol order, and wraps them with the
 * spin's side experience win amount; the other hooks contribute nothing.
 */
using System.Collections.Generic;

namespace MelriRia
{
    public class WildPathSideExperienceDirector : ISideExperienceDirector
    {
        public WildPathSideExperienceDirector()
        {
        }

        public void addExperienceDataToWin(ISpinResult spinResult, IWin win)
        {
        }

        public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult)
        {
            var resultSymbolList = spinResult.resultSet.actualSymbolsArray.getResultSymbolsList();
            var symbolsSideExperienceData = new List<WildPathSideExperienceSymbolData>();

            foreach (ResultSymbolData resultSymbol in resultSymbolList)
            {
                foreach (ISideExperienceSymbolData sideExperienceData in resultSymbol.sideExperiences)
                {
                    switch (sideExperienceData.type)
                    {
                        case SideExperienceDataType.WILD_PATH_EXPERIENCE:
                            // The cast relies on entries tagged WILD_PATH_EXPERIENCE being
                            // WildPathSideExperienceSymbolData instances.
                            var wildPathSy = (WildPathSideExperienceSymbolData)sideExperienceData;
                            symbolsSideExperienceData.Add(wildPathSy);
                            break;
                        default:
                            break;
                    }
                }
            }
            if (symbolsSideExperienceData.Count > 0)
            {
                return new WildPathSideExperienceWin(spinResult.sideExperincesWins, symbolsSideExperienceData);
            }

            // Null means this spin has no wild path win, as when no result symbol carries that
            // side experience.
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
