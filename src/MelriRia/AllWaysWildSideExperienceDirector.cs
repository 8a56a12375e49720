/*
 * Builds an all-ways-wild side experience win before the line wins are shown. It walks every
 * result symbol's side experiences and keeps the ones tagged ALL_WAYS_WILD_EXPERIENCE. It then
 * pairs them with the spin's side experience win total. The other director hooks produce no win
 * and do nothing.
 */
using System.Collections.Generic;
using MelriRia;

namespace MelriRia
{
	public class AllwaysWildSideExperienceDirector : ISideExperienceDirector
	{
		public AllwaysWildSideExperienceDirector()
		{
		}

		/// <summary>
		/// Returns null when no symbol carries this experience type, so callers receive no win
		/// object rather than an empty one.
		/// </summary>
		public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult)
		{
			List<ResultSymbolData> symbols = spinResult.resultSet.actualSymbolsArray.getResultSymbolsList();
			List<AllWaysWildSideExperienceSymbolData> sideExperiencesData = new List<AllWaysWildSideExperienceSymbolData> ();

			foreach(ResultSymbolData symbol in symbols)
			{
				foreach(ISideExperienceSymbolData sideExperience in symbol.sideExperiences ){
					if(sideExperience.type == SideExperienceDataType.ALL_WAYS_WILD_EXPERIENCE)
					{
						// The cast relies on the type tag matching the concrete class; if they
						// disagree, it throws InvalidCastException.
						AllWaysWildSideExperienceSymbolData allWaysWildExperience = (AllWaysWildSideExperienceSymbolData)sideExperience;
						sideExperiencesData.Add (allWaysWildExperience);
					}
				}
			}

			if (sideExperiencesData.Count > 0) {
				// The amount comes from spinResult.sideExperincesWins as a whole, not from the
				// collected symbol data.
				return new AllwaysWildSideExperienceWin (spinResult.sideExperincesWins, sideExperiencesData);
			} else {
				return null;
			}
		}

		public IWin getExperienceWinAfterLines(ISpinResult spinResult)
		{
			return null;
		}

		public void addExperienceDataToWin(ISpinResult spinResult, IWin win)
		{
		}

		public IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition){
			return null;
		}
	}
}
