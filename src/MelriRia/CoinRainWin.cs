/*
 * Carries a coin rain win amount, tagged as a SIDE_EXPERIENCE win of type COIN_RAIN_WIN so that
 * CoinRainDisplayer can recognise it and cast to it.
 */
using System.Collections.Generic;

namespace MelriRia
{
	public class CoinRainWin : ISideExperienceWin
	{
		/// <summary>
		/// The constructor does not fill this; it stays null until set through the property.
		/// </summary>
		List<ISideExperienceResultData> _sideExperienceResultData;
		long _winAmount = 0;

		public CoinRainWin(long winAmount)
		{
			_winAmount = winAmount;
		}

		public WIN_TYPE getWinType()
		{
			return (WIN_TYPE.SIDE_EXPERIENCE);
		}

		public long getWinAmount()
		{
			return (_winAmount);
		}

		public List<ISideExperienceResultData> SideExperienceResultData {
			get {
				return _sideExperienceResultData;
			}
			set {
				_sideExperienceResultData = value;
			}
		}

		public SIDE_WIN_TYPE getSideWinType()
		{
			return (SIDE_WIN_TYPE.COIN_RAIN_WIN);
		}
	}
}
