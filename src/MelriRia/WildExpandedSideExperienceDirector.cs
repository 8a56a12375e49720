using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Chooses the expanded-wilds experience's wins at each point of the win display
	/// (SpinDirector): before the lines, the reels that expanded this spin.
	/// </summary>
	public class WildExpandedSideExperienceDirector : ISideExperienceDirector
	{
		public void addExperienceDataToWin(ISpinResult spinResult, IWin win)
		{
		}

		public IWin getExperienceWinAfterLines(ISpinResult spinResult)
		{
			return null;
		}

		/// <summary>
		/// The expanded symbols' data, reel by reel and top first, when a reel expanded this spin.
		/// </summary>
		public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult)
		{
			List<WildExpandedSideExperienceSymbolData> symbolsData = new List<WildExpandedSideExperienceSymbolData>();
			foreach (ResultSymbolData symbol in spinResult.resultSet.actualSymbolsArray.getResultSymbolsList())
			{
				foreach (ISideExperienceSymbolData sideExperience in symbol.sideExperiences)
				{
					if (sideExperience.type == SideExperienceDataType.EXPANDED_WILD_EXPERIENCE)
					{
						symbolsData.Add((WildExpandedSideExperienceSymbolData)sideExperience);
					}
				}
			}
			if (symbolsData.Count > 0)
			{
				return new WildExpandedSideExperienceWin(symbolsData);
			}
			return null;
		}

		public IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition)
		{
			return null;
		}
	}
}
