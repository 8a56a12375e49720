/*
 * Collects every extra-free-spins-from-symbol entry from the spin's result symbols, in result-list
 * order, into one AdditionalFreeSpinsFromSymbolWin before line wins are shown. The other director
 * hooks return null or do nothing.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MelriRia
{
	public class AdditionalFreeSpinsSymbolDirector : ISideExperienceDirector
	{

		public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult) {
			List<ResultSymbolData> symbolsResultList = spinResult.resultSet.actualSymbolsArray.getResultSymbolsList();
			List<AdditionalFreeSpinsSymbolDataSideExperience> symbolsSideExperienceData = new List<AdditionalFreeSpinsSymbolDataSideExperience>();
			foreach(ResultSymbolData symbolData in symbolsResultList){
				foreach (ISideExperienceSymbolData sideExperienceSymbolData in symbolData.sideExperiences){
					if (sideExperienceSymbolData.type == SideExperienceDataType.ADDITIONAL_FREESPINS_FROM_SYMBOL){
						// The cast relies on entries tagged with this type being this class.
						var afs = (AdditionalFreeSpinsSymbolDataSideExperience) sideExperienceSymbolData;
						symbolsSideExperienceData.Add(afs);
					}
				
				}
			}

			// When no symbol carries the entry, null is returned instead of an empty win, so
			// callers see no side experience at all.
			if (0 < symbolsSideExperienceData.Count){
				var additionalFreeSpinsFromSymbolWin = new AdditionalFreeSpinsFromSymbolWin(symbolsSideExperienceData);
				return additionalFreeSpinsFromSymbolWin;
			}
			return null;
		}

		public IWin getExperienceWinAfterLines(ISpinResult spinResult) {
			return null;
		}
		
		public IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition){
			return null;
		}

		public void addExperienceDataToWin(ISpinResult spinResult, IWin win){

		}

	}
}
