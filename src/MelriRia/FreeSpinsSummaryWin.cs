/*
 * Carries the totals of a finished free spin sequence: the summed win amount and the number of
 * free spins played, as the free spin summary director builds it. It reports itself as a
 * SIDE_EXPERIENCE win of type FREE_SPINS_SUMMARY_WIN, which is how the summary displayer picks it
 * out.
 */
using UnityEngine;
using System.Collections.Generic;


namespace MelriRia
{
	public class FreeSpinsSummaryWin : ISideExperienceWin
	{
		private List<ISideExperienceResultData> experienceResultData;
		private long winAmount;
		private int freeSpinsSum;
		public FreeSpinsSummaryWin(long winAmount, int freeSpinsSum){
			this.winAmount = winAmount;
			this.freeSpinsSum = freeSpinsSum;
		}

		public int getFreeSpinsSum(){
			return this.freeSpinsSum;
		}
		
		public WIN_TYPE getWinType() {
			return WIN_TYPE.SIDE_EXPERIENCE;
		}
		
		public long getWinAmount() {
			return winAmount;
		}
		
		public List<ISideExperienceResultData> SideExperienceResultData
		{
			get { return this.experienceResultData; }
			set { this.experienceResultData = value; }
		}
		
		public SIDE_WIN_TYPE getSideWinType()
		{
			return SIDE_WIN_TYPE.FREE_SPINS_SUMMARY_WIN;
		}
	}
}
