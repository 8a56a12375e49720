/*
 * Carries one spin's extra-free-spins symbol data as a side-experience win. It always reports the
 * side-experience type, the extra-free-spins-from-symbol sub-type and a win amount of 0.
 */
using System.Collections.Generic;

namespace MelriRia
{
	public class AdditionalFreeSpinsFromSymbolWin : ISideExperienceWin
	{
		
		private List<AdditionalFreeSpinsSymbolDataSideExperience> m_symbolsSideExperienceData;
		/// <summary>
		/// Left null by the constructor until the setter assigns it.
		/// </summary>
		private List<ISideExperienceResultData> m_sideExperienceResultData;

		public AdditionalFreeSpinsFromSymbolWin (List<AdditionalFreeSpinsSymbolDataSideExperience> symbolsSideExperienceData)
		{
			// The caller's list object is kept as is, so getSymbolsSideExperienceData returns that
			// same list.
			this.m_symbolsSideExperienceData = symbolsSideExperienceData;
		}

		public WIN_TYPE getWinType(){
			return WIN_TYPE.SIDE_EXPERIENCE;
		}

		public long getWinAmount(){
			return 0;
		}

		public List<ISideExperienceResultData> SideExperienceResultData {
			get {
				return this.m_sideExperienceResultData;
			}
			set {
				m_sideExperienceResultData = value;
			}
		}

		public SIDE_WIN_TYPE getSideWinType(){
			return SIDE_WIN_TYPE.ADDITIONAL_FREE_SPINS_FROM_SYMBOL_WIN;
		}



		public List<AdditionalFreeSpinsSymbolDataSideExperience> getSymbolsSideExperienceData(){
			return this.m_symbolsSideExperienceData;
		}
	}
}
