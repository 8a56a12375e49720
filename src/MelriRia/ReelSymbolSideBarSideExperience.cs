/*
 * Stores a reference to the result Symbol in each symbol-side-bar entry of a result's
 * side-experience data, so code holding that entry can reach the symbol. Reset destroys any
 * non-null objects in puzzlePieceObjects and then clears the list. The remaining hooks are empty.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia {
	public class ReelSymbolSideBarSideExperience : ISideExperienceOnReel {
		private List<GameObject> puzzlePieceObjects = new List<GameObject>();
		private string resourceRequestTag = string.Empty;

		public ReelSymbolSideBarSideExperience(string resourceRequestTag) {
			this.resourceRequestTag = resourceRequestTag;
		}

		public void OnReelMovementStop(int reelIndex) {
		}

		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData) {
			foreach (ISideExperienceSymbolData sideExperienceData in symbolData.sideExperiences) {
				switch (sideExperienceData.type) {
					case SideExperienceDataType.SYMBOL_SIDE_BAR_EXPERIENCE:
						SymbolSideBarSideExperienceData symbolBarSideExperienceData = (SymbolSideBarSideExperienceData)sideExperienceData;
						symbolBarSideExperienceData.symbol = symbol;
						break;
				}
			}
		}

		public void Reset() {
			foreach (GameObject puzzlePieceObject in puzzlePieceObjects) {
				// Skips entries that are null or already destroyed by Unity, so Destroy is only
				// called on live objects.
				if (puzzlePieceObject != null) {
					GameObject.Destroy(puzzlePieceObject);
				}
			}
			puzzlePieceObjects.Clear();
		}

		public bool shouldAnimateReel(ISpinResult previousSpinResult, ISpinResult currentSpinResult, int reelIndex) {
			return true;
		}

		public void modifyReelBeforeAnimation(int reelIndex, ISpinResult previousSpinResult, ISpinResult currentSpinResult) {
		}

		public void HandleStripList(List<Symbol> stripList) {
		}
	}
}
