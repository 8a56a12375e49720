/*
 * Redraws a result symbol as the original identifier held in its wild-dragon entry, using sprite
 * names and height configuration from MachineSettings. It then stores the Symbol on that entry so
 * code holding the entry can reach it. The remaining hooks are empty, and shouldAnimateReel always
 * returns true.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia {
	public class ReelWildDragonSideExperience : ISideExperienceOnReel {
		private MachineSettings machineSettings;
		private string resourceRequestTag = string.Empty;

		public ReelWildDragonSideExperience(string resourceRequestTag, MachineSettings machineSettings) {
			this.resourceRequestTag = resourceRequestTag;
			this.machineSettings = machineSettings;
		}

		public void OnReelMovementStop(int reelIndex) {
		}

		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData) {
			foreach (ISideExperienceSymbolData sideExperienceData in symbolData.sideExperiences) {
				switch (sideExperienceData.type) {
					case SideExperienceDataType.WILD_DRAGON_EXPERIENCE:
						WildDragonSideExperienceSymbolData wildDragonData = (WildDragonSideExperienceSymbolData)sideExperienceData;
						int symbolIdentifier = wildDragonData.origSymbolIdentifier;
						// The redraw is unconditional: every wild-dragon entry resets the symbol
						// to origSymbolIdentifier, even when that is a wild.
						List<string> spriteNames = machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames((OddsData.SYMBOLS)symbolIdentifier);
						symbol.setSymbol(symbolIdentifier, spriteNames, machineSettings.HEIGHT_CONFIGURATION);
						wildDragonData.symbol = symbol;
						break;
				}
			}
		}

		public void Reset() {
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
