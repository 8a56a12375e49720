/*
 * Win object for one respin step. It carries the side-experience win amount, the reel system, that
 * step's respin tags, and whether it was built after line wins were shown.
 */
using System.Collections.Generic;

namespace MelriRia {
	public class RespinSideExperienceWin : ISideExperienceWin, IWin {
		public ReelSystem reelSystem;
		private long winAmount;
		private List<RespinSideExperienceSymbolData> symbolsSideExperienceData;
		private bool isAfterLinesWereShown;
		private List<ISideExperienceResultData> _sideExperienceResultData;

		public RespinSideExperienceWin (long winAmount, List<RespinSideExperienceSymbolData> symbolsSideExperienceData, ReelSystem reelSystem, bool isAfterLinesWereShown) {
			this.reelSystem = reelSystem;
			this.winAmount = winAmount;
			this.symbolsSideExperienceData = symbolsSideExperienceData;
			this.isAfterLinesWereShown = isAfterLinesWereShown;
		}

		public SIDE_WIN_TYPE getSideWinType () {
			return SIDE_WIN_TYPE.RESPIN_WIN;
		}

		public WIN_TYPE getWinType () {
			return WIN_TYPE.SIDE_EXPERIENCE;
		}

		public long getWinAmount () {
			return this.winAmount;
		}

		public bool getIfWinIsAfterLinesShow () {
			return this.isAfterLinesWereShown;
		}

		public void addExperienceDataToWin (ISpinResult spinResult, IWin win) {

		}

		public List<ISideExperienceResultData> SideExperienceResultData {
			// The constructor does not set this, so it stays null until assigned.
			set {
				_sideExperienceResultData = value;
			}
			get {
				return _sideExperienceResultData;
			}
		}
			
		/// <summary>
		/// Returns a new list so callers cannot change the win's own list, though the tag objects
		/// themselves are shared.
		/// </summary>
		public List<RespinSideExperienceSymbolData> getSymbolsSideExperienceData () {
			return new List<RespinSideExperienceSymbolData> (this.symbolsSideExperienceData);
		}
	}
}
