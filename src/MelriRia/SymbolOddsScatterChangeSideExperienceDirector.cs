/*
 * Copies this experience's result data from a spin's result set onto a win; every other hook
 * returns null, so this director produces no win of its own.
 */
namespace MelriRia
{
	using System.Collections.Generic;
	using UnityEngine;
	using MelriRia;
	
	public class SymbolOddsScatterChangeSideExperienceDirector : ISideExperienceDirector
	{
		public SymbolOddsScatterChangeSideExperienceDirector()
		{
		}
		
		public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult)
		{
			return null;
		}
		
		public IWin getExperienceWinAfterLines(ISpinResult spinResult)
		{
			return null;
		}
		
		public IWin getExperienceWinAfterSpecialSymbolsDisplayed(ISpinResult spinResult)
		{
			return null;
		}
		
		public void addExperienceDataToWin(ISpinResult spinResult, IWin win)
		{
			List<ISideExperienceResultData> resultData = spinResult.resultSet.GetSideExperiencesResultData();
			
			// Each call replaces the win's list, so earlier entries are dropped, and only entries
			// of type SYMBOL_ODDS_SCATTER_CHANGE are kept.
			win.SideExperienceResultData = new List<ISideExperienceResultData>();
			
			foreach (ISideExperienceResultData data in resultData)
			{
				if (data.type == SideExperienceDataType.SYMBOL_ODDS_SCATTER_CHANGE)
				{
					if (data != null)
                    {
						win.SideExperienceResultData.Add(data as ISideExperienceResultData);
					}
				}
			}
		}
		
		public IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition)
		{
			return null;
		}
	}
}
