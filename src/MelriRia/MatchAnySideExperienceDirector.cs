using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Turns the match-any side experience's results into the wins that SpinDirector displays: the
	/// spin's wilds, before the lines are shown.
	/// </summary>
	public class MatchAnySideExperienceDirector : ISideExperienceDirector
	{
		/// <summary>
		/// Match-any adds nothing to line or special wins.
		/// </summary>
		public void addExperienceDataToWin(ISpinResult spinResult, IWin win) { }

		public IWin getExperienceWinAfterLines(ISpinResult spinResult) { return null; }

		/// <summary>
		/// The wilds of the spin, or null when it has none.
		/// </summary>
		public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult)
		{
			List<MatchAnySideExperienceSymbolData> symbolsData = new List<MatchAnySideExperienceSymbolData>();
			foreach (ResultSymbolData resultSymbol in spinResult.resultSet.actualSymbolsArray.getResultSymbolsList())
			{
				foreach (ISideExperienceSymbolData sideExperience in resultSymbol.sideExperiences)
				{
					if (sideExperience.type == SideExperienceDataType.MATCH_ANY_EXPERIENCE)
					{
						symbolsData.Add((MatchAnySideExperienceSymbolData)sideExperience);
					}
				}
			}
			if (symbolsData.Count == 0)
			{
				return null;
			}
			return new MatchAnySideExperienceWin(spinResult.sideExperincesWins, symbolsData);
		}

		public IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition) { return null; }
	}
}
