/*
 * Builds the multiplier-wild win before line wins are shown, from the spin's per-symbol data and
 * its side-experience result data. The after-lines and per-position queries return null, and
 * nothing is added to other wins.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class WildMultiplierSideExperienceDirector : ISideExperienceDirector
	{
		public void addExperienceDataToWin(ISpinResult spinResult, IWin win)
		{

		}

		public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult)
		{
			List<ResultSymbolData> resultSymbolsList =
				spinResult.resultSet.actualSymbolsArray.getResultSymbolsList();
					
			List<WildMultiplierSideExperienceSymbolData> symbolDataList =
				new List<WildMultiplierSideExperienceSymbolData>();

			long multiplier = 0;
			
			// Every wild-multiplier entry on any result symbol is collected, so a symbol that
			// carries several such entries adds each of them.
			foreach (ResultSymbolData resultSymbolData in resultSymbolsList)
			{
				foreach (ISideExperienceSymbolData iSideExperienceSymbolData in resultSymbolData.sideExperiences)
				{
					if (iSideExperienceSymbolData.type == SideExperienceDataType.WILD_MULTIPLIER_EXPERIENCE)
					{
						WildMultiplierSideExperienceSymbolData wildMultiplierExperienceResult =
							(WildMultiplierSideExperienceSymbolData) iSideExperienceSymbolData;
						
						symbolDataList.Add(wildMultiplierExperienceResult);
					}
				}
			}
			
			
			// Only the first wild-multiplier result entry sets the shared multiplier; if there is
			// none, the multiplier stays 0.
			foreach (ISideExperienceResultData iSideExperienceResultData in spinResult.resultSet
				.GetSideExperiencesResultData())
			{
				if (iSideExperienceResultData.type == SideExperienceDataType.WILD_MULTIPLIER_EXPERIENCE)
				{
					WildMultiplierSideExperienceResultData multiplierResult =
						(WildMultiplierSideExperienceResultData) iSideExperienceResultData;

					multiplier = multiplierResult.sharedMultiplier;
					break;
				}
			}

			// The win amount comes straight from the spin's side-experience win total.
			return new WildMultiplierSideExperienceWin(multiplier, spinResult.sideExperincesWins, symbolDataList);
				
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
