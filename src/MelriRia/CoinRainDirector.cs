/*
 * Produces a coin rain win from the result set's side experience data before the lines are shown.
 * The other director hooks return null or do nothing.
 */
namespace MelriRia
{
	public class CoinRainDirector : ISideExperienceDirector
	{
		public CoinRainDirector()
		{
		}

		public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult)
		{
			// Returns at the first COIN_RAIN entry, so any later ones are ignored; returns null
			// when there is none.
			foreach (ISideExperienceResultData sideExperience in spinResult.resultSet.GetSideExperiencesResultData())
			{
				if (sideExperience.type == SideExperienceDataType.COIN_RAIN)
				{
					var coinRain = (CoinRainSideExperienceResultData) sideExperience;

					IWin win = new CoinRainWin(coinRain.winAmount);

					return win;
				}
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

		public IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition){
			return null;
		}
	}
}
