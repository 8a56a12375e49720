using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Chooses the Wild Dragon experience's wins at each point of the win display (SpinDirector):
	/// before the lines, the dragon's replacement or teaser of this spin.
	/// </summary>
	public class WildDragonSideExperienceDirector : ISideExperienceDirector
	{
		public void addExperienceDataToWin(ISpinResult spinResult, IWin win)
		{
		}

		public IWin getExperienceWinAfterLines(ISpinResult spinResult)
		{
			return null;
		}

		/// <summary>
		/// A win when the spin carries the dragon's result data, with the symbols it marked.
		/// </summary>
		public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult)
		{
			WildDragonSideExperienceResultData resultData = null;
			foreach (ISideExperienceResultData result in spinResult.resultSet.GetSideExperiencesResultData())
			{
				if (result.type == SideExperienceDataType.WILD_DRAGON_EXPERIENCE)
				{
					resultData = (WildDragonSideExperienceResultData)result;
				}
			}
			if (resultData == null)
			{
				return null;
			}
			List<WildDragonSideExperienceSymbolData> symbolsData = new List<WildDragonSideExperienceSymbolData>();
			foreach (ResultSymbolData symbol in spinResult.resultSet.actualSymbolsArray.getResultSymbolsList())
			{
				foreach (ISideExperienceSymbolData sideExperience in symbol.sideExperiences)
				{
					if (sideExperience.type == SideExperienceDataType.WILD_DRAGON_EXPERIENCE)
					{
						symbolsData.Add((WildDragonSideExperienceSymbolData)sideExperience);
					}
				}
			}
			return new WildDragonSideExperienceWin(resultData.ExperienceCompleted, symbolsData);
		}

		public IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition)
		{
			return null;
		}
	}
}
