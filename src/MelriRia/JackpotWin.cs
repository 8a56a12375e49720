/*
 * Holds one jackpot win: the constructor fixes the win type to JACKPOT and records the amount with
 * the jackpot tier, which JackpotType exposes read-only so receivers can tell tiers apart.
 */
using System.Collections.Generic;
using MelriRia;

namespace MelriRia
{
	public class JackpotWin : IWin
	{
		private WIN_TYPE _type;
		private long _winAmount;
		private eJackpotType jackpotType;
		
		public JackpotWin (long winAmount, eJackpotType jackpotType)
		{
			_type = WIN_TYPE.JACKPOT;
			_winAmount = winAmount;
			this.jackpotType = jackpotType;
		}
		
		public eJackpotType JackpotType
		{
			get
			{
				return jackpotType;
			} 
		}

		public WIN_TYPE getWinType()
		{
			return _type;
		}
		
		public long getWinAmount()
		{
			return _winAmount;
		}

		public List<ISideExperienceResultData> SideExperienceResultData { get; set; }
	}
}
