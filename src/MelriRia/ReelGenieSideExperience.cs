/*
 * Handles genie entries in a result symbol's side-experience data. When an entry says the symbol
 * needs changing, the symbol is redrawn as its original identifier, using sprite names and height
 * configuration from MachineSettings. In every case the entry is given a reference to the Symbol.
 * The other hooks are empty.
 */
using System.Collections.Generic;

namespace MelriRia {
	public class ReelGenieSideExperience : ISideExperienceOnReel {
		private string resourceRequestTag;
		private MachineSettings machineSettings;

		public ReelGenieSideExperience(string resourceRequestTag, MachineSettings machineSettings) {
			this.resourceRequestTag = resourceRequestTag;
			this.machineSettings = machineSettings;
		}

		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData) {
			foreach (ISideExperienceSymbolData sideExperienceData in symbolData.sideExperiences) {
				switch (sideExperienceData.type) {
					case SideExperienceDataType.GENIE_SIDE_EXPERIENCE:
						GenieSideExperienceSymbolData genieData = (GenieSideExperienceSymbolData)sideExperienceData;
						// When the flag is false, the symbol keeps what the reel produced, and
						// only the reference below is stored.
						if (genieData.IsNeedsToBeChanged) {
							int symbolIdentifier = genieData.OrigSymbolIdentifier;
							List<string> spriteNames = machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames((OddsData.SYMBOLS)symbolIdentifier);
							symbol.setSymbol(symbolIdentifier, spriteNames, machineSettings.HEIGHT_CONFIGURATION);
						}
						genieData.Symbol = symbol;
						break;
				}
			}
		}

		public void Reset() {
		}

		public void OnReelMovementStop(int reelIndex) {
		}

		public bool shouldAnimateReel(ISpinResult previousSpinResult, ISpinResult currentSpinResult, int reelIndex) {
			return true;
		}

		public void HandleStripList(List<Symbol> stripList) {
		}

		public void modifyReelBeforeAnimation(int reelIndex, ISpinResult previousSpinResult, ISpinResult currentSpinResult) {
		}
	}
}
