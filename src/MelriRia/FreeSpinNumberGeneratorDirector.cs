/*
 * Turns the free-spin number data attached to result symbols into a single win shown before line
 * wins; the other hooks add nothing.
 */
using System.Collections.Generic;

namespace MelriRia
{
    public class FreeSpinNumberGeneratorDirector : ISideExperienceDirector
    {
        public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult)
        {
            // Scans every result symbol's side experiences and keeps only the free-spin number
            // generator entries, in symbol list order.
            List<ResultSymbolData> rsd = spinResult.resultSet.actualSymbolsArray.getResultSymbolsList();
            List<FreeSpinNumberGeneratorSymbolData> freeSpinResults = new List<FreeSpinNumberGeneratorSymbolData>( );
            foreach(ResultSymbolData rs in rsd)
            {
                foreach(ISideExperienceSymbolData sd in rs.sideExperiences)
                {
                    switch (sd.type)
                    {
                        case SideExperienceDataType.FREE_SPIN_NUMBER_GENERATOR:
                            {
                                FreeSpinNumberGeneratorSymbolData fnsd = (FreeSpinNumberGeneratorSymbolData)sd;
                                freeSpinResults.Add(fnsd);
                                break;
                            }
                    }
                }
            }
            // Returns null when no symbol carries such data, so no side win is produced for this
            // spin.
            if(freeSpinResults.Count > 0)
            {
                return new FreeSpinNumberGeneratorWin(freeSpinResults);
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
