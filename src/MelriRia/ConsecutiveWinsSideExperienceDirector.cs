/*
 * Reports consecutive-wins results for a spin. The win before line display is taken entirely from
 * an internal WildPathSideExperienceDirector. After the lines, it builds a ConsecutiveWinsWin from
 * the spin's consecutive-wins result data together with symbol data gathered from the result grid.
 * The per-position hook returns null, and addExperienceDataToWin does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MelriRia
{
    public class ConsecutiveWinsSideExperienceDirector : ISideExperienceDirector
    {
        private WildPathSideExperienceDirector baseSideExperienceDirector;

        public ConsecutiveWinsSideExperienceDirector() 
        {
            baseSideExperienceDirector = new WildPathSideExperienceDirector();
        }

        public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult)
        {
            return baseSideExperienceDirector.getExperienceWinBeforeLineDisplay(spinResult);
        }

        public IWin getExperienceWinAfterLines(ISpinResult spinResult)
        {
            // Each symbol can carry several side experiences, and only CONSECUTIVE_WINS entries
            // are read.
            List<ResultSymbolData> resultSymbolList = spinResult.resultSet.actualSymbolsArray.getResultSymbolsList();
            List<ConsecutiveWinsSideExperienceSymbolData> symbolExperienceData = new List<ConsecutiveWinsSideExperienceSymbolData>();
            List<ConsecutiveWinsSideExperienceSymbolData> buildUpSymbols = new List<ConsecutiveWinsSideExperienceSymbolData>();

            foreach (ResultSymbolData resultSymbol in resultSymbolList)
            {
                foreach (ISideExperienceSymbolData sideExperienceData in resultSymbol.sideExperiences)
                {
                    if (sideExperienceData.type == SideExperienceDataType.CONSECUTIVE_WINS)
                    {
                        // The cast assumes that every entry tagged CONSECUTIVE_WINS is of this
                        // class; any other type throws InvalidCastException.
                        ConsecutiveWinsSideExperienceSymbolData completeData = (ConsecutiveWinsSideExperienceSymbolData)sideExperienceData;

                        // The two flags are checked separately, so one entry can land in both
                        // lists.
                        if (completeData.ShouldChange)
                        {
                            symbolExperienceData.Add(completeData);
                        }

                        if (completeData.IsBuildUpSymbol)
                        {
                            buildUpSymbols.Add(completeData);
                        }
                    }
                }
            }

            // Only the first CONSECUTIVE_WINS result data is used. If there is none, the gathered
            // symbol lists are dropped and null is returned.
            foreach (ISideExperienceResultData sideExperienceResultData in spinResult.resultSet.GetSideExperiencesResultData())
            {
                if (sideExperienceResultData.type == SideExperienceDataType.CONSECUTIVE_WINS)
                {
                    
                    ConsecutiveWinsSideExperienceResultData consecutiveWinsData = (ConsecutiveWinsSideExperienceResultData)sideExperienceResultData;
                    return new ConsecutiveWinsWin(consecutiveWinsData.WinningStreak, consecutiveWinsData.IsInFreeSpins, symbolExperienceData, buildUpSymbols);
                }
            }

            return null;
        }

        public IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition)
        {
            return null;
        }
      

        public void addExperienceDataToWin(ISpinResult spinResult, IWin win)
        {
           
        }
    }
}
