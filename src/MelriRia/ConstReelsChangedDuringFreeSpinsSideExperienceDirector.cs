/*
 * Before line wins are shown, gathers every SCATTER_CHANGE_REEL_EXPERIENCE entry from the spin's
 * result symbols into a ConstReelsChangedDuringFreeSpinsSideExperienceWin, and returns null when
 * there are none. The after-lines and per-position hooks always return null, and
 * addExperienceDataToWin does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MelriRia
{
    public class ConstReelsChangedDuringFreeSpinsSideExperienceDirector : ISideExperienceDirector
    {
        public ConstReelsChangedDuringFreeSpinsSideExperienceDirector() { }

        public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult)
        {
            List<ResultSymbolData> resultSymbolList = spinResult.resultSet.actualSymbolsArray.getResultSymbolsList();
            List<ConstReelsChangedDuringFreeSpinsSymbolData> symbolExperienceData = new List<ConstReelsChangedDuringFreeSpinsSymbolData>();
            foreach (ResultSymbolData resultSymbol in resultSymbolList)
            {
                foreach (ISideExperienceSymbolData sideExperienceData in resultSymbol.sideExperiences)
                {
                    if (sideExperienceData.type == SideExperienceDataType.SCATTER_CHANGE_REEL_EXPERIENCE)
                    {
                        // The cast assumes that every entry of this type is
                        // ConstReelsChangedDuringFreeSpinsSymbolData; otherwise it throws
                        // InvalidCastException.
                        ConstReelsChangedDuringFreeSpinsSymbolData completeData = (ConstReelsChangedDuringFreeSpinsSymbolData)sideExperienceData;
                        symbolExperienceData.Add(completeData);
                    }
                }
            }
           
            if (symbolExperienceData.Count > 0)
            {
                // The win amount is taken as is from the spin result's side-experience wins, not
                // computed here.
                return new ConstReelsChangedDuringFreeSpinsSideExperienceWin(spinResult.sideExperincesWins, symbolExperienceData);
            }
          
            return null;
        }

        public IWin getExperienceWinAfterLines(ISpinResult spinResult)
        {
            return null;
        }

        public void addExperienceDataToWin(ISpinResult spinResult, IWin win)
        {
            
        }

        public IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition)
        {
            return null;
        }
    }
}
