/*
 * Handles wild-path result symbols. HandleResultSymbol marks each symbol animatable. For a
 * wild-path entry it restores the original identifier unless that is WILD_PATH, then hands the
 * reel and the Symbol to the entry. The remaining hooks are empty, and shouldAnimateReel always
 * returns true.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia {
	public class ReelWildPathSideExperience : ISideExperienceOnReel {
		private Reel reelObject;
		private string resourceRequestTag = string.Empty;
		private MachineSettings machineSettings;

		public ReelWildPathSideExperience(string resourceRequestTag, MachineSettings machineSettings, Reel reelObject) {
			this.reelObject = reelObject;
			this.resourceRequestTag = resourceRequestTag;
			this.machineSettings = machineSettings;
		}

		public void HandleStripList(List<Symbol> stripList) {
		}

		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData) {
			// Set for every symbol. A wild-path entry leaves it on, unlike the expanded-wild and
			// multiplier handlers, which turn it off.
			symbol.shouldAnimate = true;
			foreach (ISideExperienceSymbolData sideExperienceData in symbolData.sideExperiences) {
				switch (sideExperienceData.type) {
					case SideExperienceDataType.WILD_PATH_EXPERIENCE:
						WildPathSideExperienceSymbolData wildPathData = (WildPathSideExperienceSymbolData)sideExperienceData;
						int symbolIdentifier = wildPathData.origSymbolIdentifier;
						List<string> spriteNames = machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames((OddsData.SYMBOLS)symbolIdentifier);
						// Skips the redraw when the original is WILD_PATH itself; any other
						// original identifier is restored with the machine's sprites.
						if (symbolIdentifier != (int)OddsData.SYMBOLS.WILD_PATH) {
							symbol.setSymbol(symbolIdentifier, spriteNames, machineSettings.HEIGHT_CONFIGURATION);
						}
						wildPathData.reelObject = reelObject;
						wildPathData.symbol = symbol;
						break;
				}
			}
		}

		public void OnReelMovementStop(int reelIndex) {
		}

		public void Reset() {
		}

		public bool shouldAnimateReel(ISpinResult previousSpinResult, ISpinResult currentSpinResult, int reelIndex) {
			return true;
		}

		public void modifyReelBeforeAnimation(int reelIndex, ISpinResult previousSpinResult, ISpinResult currentSpinResult) {
		}
	}
}
