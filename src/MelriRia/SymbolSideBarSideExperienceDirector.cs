/*
 * Builds the side-bar win for a spin. It collects every symbol side-bar entry attached to the
 * symbols in the actual result grid, then pairs them with the first side-bar entry in the result
 * set's side-experience results. Of the four hooks, only getExperienceWinBeforeLineDisplay
 * produces a win, so this director reports a side-bar win only before line wins are shown.
 */
using System.Collections.Generic;

namespace MelriRia
{
    public class SymbolSideBarSideExperienceDirector : ISideExperienceDirector
    {
        public void addExperienceDataToWin(ISpinResult spinResult, IWin win)
        {

        }

        /// <summary>
        /// Returns null when no symbol carries side-bar data, or when symbols do but the result set
        /// has no side-bar result entry. Example: two symbols with side-bar entries and one
        /// side-bar result give one win holding both entries and that result's data.
        /// </summary>
        public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult)
        {
            List<SymbolSideBarSideExperienceData> symbolSideBarSideExperienceData = new List<SymbolSideBarSideExperienceData>();
            

            SymbolsArray resultSet = spinResult.resultSet.actualSymbolsArray;

            
            List<ResultSymbolData> resultSymbols = resultSet.getResultSymbolsList();

            foreach (ResultSymbolData resultSymbolData in resultSymbols)
            {
                foreach (ISideExperienceSymbolData sideExperienceSymbolData in resultSymbolData.sideExperiences)
                {
                    if (sideExperienceSymbolData.type == SideExperienceDataType.SYMBOL_SIDE_BAR_EXPERIENCE)
                    {
                        // The cast relies on every entry typed SYMBOL_SIDE_BAR_EXPERIENCE being a
                        // SymbolSideBarSideExperienceData.
                        symbolSideBarSideExperienceData.Add((SymbolSideBarSideExperienceData)sideExperienceSymbolData);
                    }
                }
            }

            // The result set's side-experience results are read only after at least one symbol
            // matched.
            if (symbolSideBarSideExperienceData.Count > 0)
            {
                List<ISideExperienceResultData> sideExperiencesResultData = spinResult.resultSet.GetSideExperiencesResultData();


                foreach (ISideExperienceResultData sideExperienceResultData in sideExperiencesResultData)
                {
                    if (sideExperienceResultData.type == SideExperienceDataType.SYMBOL_SIDE_BAR_EXPERIENCE)
                    {
                        SymbolSideBarSideExperienceResultData symbolSideBarSideExperienceResultData = (SymbolSideBarSideExperienceResultData)sideExperienceResultData;
                        // Returns on the first matching result, so any later side-bar results are
                        // ignored.
                        return new SymbolSideBarSideExperienceWin(symbolSideBarSideExperienceResultData.data, symbolSideBarSideExperienceData);
                    }
                }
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
