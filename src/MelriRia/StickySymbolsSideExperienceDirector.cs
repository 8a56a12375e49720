/*
 * Collects the sticky symbol entries from a spin's result set into one win, so the displayer can
 * animate them before line wins are shown. Any entry with a positive win clears the spin's big win
 * type. When no entry is found it returns null, and its other hooks always return null.
 */
using System.Collections.Generic;

namespace MelriRia
{
	public class StickySymbolsSideExperienceDirector : ISideExperienceDirector
	{
		private ReelSystem reelSystem;

		public StickySymbolsSideExperienceDirector(ReelSystem reelSystem)
		{
			this.reelSystem = reelSystem;
		}

		public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult)
		{
			List<ResultSymbolData> resultSymbols = spinResult.resultSet.actualSymbolsArray.getResultSymbolsList();
			List<StickySymbolsSideExperienceSymbolData> symbolsData = new List<StickySymbolsSideExperienceSymbolData>();
			foreach (ResultSymbolData symbolData in resultSymbols)
			{
				foreach (ISideExperienceSymbolData experienceSymbolData in symbolData.sideExperiences)
				{
					if (experienceSymbolData.type == SideExperienceDataType.STICKY_SYMBOLS_EXPERIENCE)
					{
						StickySymbolsSideExperienceSymbolData stickySymbolData = (StickySymbolsSideExperienceSymbolData)experienceSymbolData;
						symbolsData.Add(stickySymbolData);
						if (stickySymbolData.winAmount > 0)
						{
							spinResult.bigWinType = BIG_WIN_TYPE.NONE;
						}
					}
				}
			}
			if (symbolsData.Count > 0)
			{
				
				// The win amount is the spin's overall side experience total rather than a sum of
				// the entries. The reel system is passed so the animator can size its grid.
				return new StickySymbolsSideExperienceWin(spinResult.sideExperincesWins, symbolsData, reelSystem);
    		}
    		return null;
		}

    	public IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition)
    	{
    		return null;
    	}

    	public IWin getExperienceWinAfterLines(ISpinResult spinResult) { return null; }
    	public IWin getExperienceWinAfterSpecialSymbolsDisplayed(ISpinResult spinResult) { return null; }

		public void addExperienceDataToWin(ISpinResult spinResult, IWin win) { }
    }
}
