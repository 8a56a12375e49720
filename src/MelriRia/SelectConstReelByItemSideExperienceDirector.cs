/*
 * Builds the side experience wins that the displayer later animates. Before line display it
 * gathers every symbol's SELECT_CONST_REEL data into one win, or returns null when there is none.
 * After scatter display during free spins it returns a win with no symbols, which lets the
 * animation complete without waiting. Other positions and the after-lines hook yield nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using MelriRia;

namespace MelriRia {
    public class SelectConstReelByItemSideExperienceDirector : ISideExperienceDirector {
        public SelectConstReelByItemSideExperienceDirector() {
        }
        public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult) {
            var results = spinResult.resultSet.actualSymbolsArray.getResultSymbolsList();
            var symbolData = new List<SelectConstReelByItemSideExperienceSymbolData>();
            foreach (ResultSymbolData result in results) {
                foreach (ISideExperienceSymbolData data in result.sideExperiences) {
                    if (data.type == SideExperienceDataType.SELECT_CONST_REEL) {
                        // The cast assumes every symbol entry of this type is this class; another
                        // class reporting the same type would throw InvalidCastException.
                        var selectConstReelData = (SelectConstReelByItemSideExperienceSymbolData) data;
                        symbolData.Add(selectConstReelData);
                    }
                }
            }
            if (symbolData.Count > 0) {
                return new SelectConstReelByItemSideExperienceWin(spinResult.sideExperincesWins, symbolData);
            }
            return null;
        }

        public IWin getExperienceWinAfterLines(ISpinResult spinResult) {
            return null;
        }

        public void addExperienceDataToWin(ISpinResult spinResult, IWin win) {}

        public IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition)
		{
			if (winPosition == SideExperienceWinPosition.AFTER_SCATTER_DISPLAY) {
				SelectConstReelByItemSideExperienceResultData opinionData = null;
				foreach (ISideExperienceResultData data in spinResult.resultSet.GetSideExperiencesResultData()) {
					if (data.type == SideExperienceDataType.SELECT_CONST_REEL) {
						// If several result entries match, the last one decides.
						opinionData = (SelectConstReelByItemSideExperienceResultData) data;
					}
				}
				if (opinionData != null) {
					if (opinionData.isInFreeSpins) {
						return new SelectConstReelByItemSideExperienceWin(spinResult.sideExperincesWins, new List<SelectConstReelByItemSideExperienceSymbolData> ());
					}
				}
			}
			return null;
		}
	}
}
