/*
 * Builds the respin win shown around line wins. Both the before-lines and the after-lines requests
 * scan every result symbol for RESPIN_EXPERIENCE data. What they find is wrapped into a
 * RespinSideExperienceWin, together with the spin's side-experience win amount and the reel
 * system, and flagged with which request built it. Without such data, and for every other
 * position, null is returned.
 */
using System.Collections.Generic;

namespace MelriRia {
	public class RespinSideExperienceDirector : ISideExperienceDirector {
		private ReelSystem _reelSystem;

		public RespinSideExperienceDirector (ReelSystem reelSystem) {
			this._reelSystem = reelSystem;
		}

		public IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition) {
			return null;
		}

		public IWin getExperienceWinBeforeLineDisplay (ISpinResult spinResult) {
			return getSeparatedWinDataByPosition (spinResult, false);
		}

		public IWin getExperienceWinAfterLines(ISpinResult spinResult) {
			return getSeparatedWinDataByPosition (spinResult, true);
		}

		/// <summary>
		/// The flag is the only difference between the two wins. The displayer plays the per-step
		/// animations when it is false and only the win popup when it is true.
		/// </summary>
		private IWin getSeparatedWinDataByPosition (ISpinResult spinResult, bool hasShownLinesForWin) {
			List<ResultSymbolData> spinResultSymbols = spinResult.resultSet.actualSymbolsArray.getResultSymbolsList ();
			List<RespinSideExperienceSymbolData> symbolsSideExperienceData = new List<RespinSideExperienceSymbolData> ();

			foreach (ResultSymbolData resultSymbol in spinResultSymbols) {
				foreach (var sideExperience in resultSymbol.sideExperiences) {
					if (sideExperience.type == SideExperienceDataType.RESPIN_EXPERIENCE) {
						RespinSideExperienceSymbolData symbolSideExperience = (RespinSideExperienceSymbolData)sideExperience;
						symbolsSideExperienceData.Add (symbolSideExperience);
					}
				}
			}

			if (symbolsSideExperienceData.Count > 0) {
				return new RespinSideExperienceWin (spinResult.sideExperincesWins, symbolsSideExperienceData, this._reelSystem, hasShownLinesForWin);
			}

			return null;
		}

		public IWin getExperienceWinAfterSpecialSymbolsDisplayed(ISpinResult spinResult) {
			return null;
		}

		public void addExperienceDataToWin (ISpinResult spinResult, IWin win) {

		}
	}
}
