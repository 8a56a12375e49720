/*
 * Supplies the on-reels wild win for a spin. Only getExperienceWinForPosition at
 * AFTER_SCATTER_DISPLAY produces one: it wraps every symbol on every reel of the ReelSystem,
 * together with its reel, in OnReelsWildSymbolData and returns them as an OnReelsWildWin. All
 * other positions and methods give no win.
 */
using System.Collections.Generic;
using UnityEngine;
namespace MelriRia
{
    public class OnReelsWildDirector : ISideExperienceDirector
    {
        ReelSystem reelSystem;
        public OnReelsWildDirector(ReelSystem reelSystem)
        {
            this.reelSystem = reelSystem;
        }
        public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult)
        {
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
            if(winPosition == SideExperienceWinPosition.AFTER_SCATTER_DISPLAY)
            {
                List<ResultSymbolData> resultSymbols = spinResult.resultSet.actualSymbolsArray.getResultSymbolsList();
                List<OnReelsWildSymbolData> onReelsSymbols = new List<OnReelsWildSymbolData>();

                // The list is built from the symbols currently held by the reels, not from the
                // spin result. It is empty only when the reels hold no symbols, and then null is
                // returned.
                foreach (Reel reel in reelSystem.reelsList)
                {
                    foreach (Symbol symbol in reel.symbolList)
                    {
                        OnReelsWildSymbolData onReelsWildSymbolData = new OnReelsWildSymbolData(false);
                        onReelsWildSymbolData.Symbol = symbol;
                        onReelsWildSymbolData.Reel = reel;
                        onReelsSymbols.Add(onReelsWildSymbolData);
                    }
                }

                if (onReelsSymbols.Count > 0)
                {
                    return new OnReelsWildWin(onReelsSymbols);
                }
            }

            return null;
        }
    }
}
