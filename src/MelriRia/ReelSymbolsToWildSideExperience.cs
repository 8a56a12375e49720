/*
 * Redraws a result symbol as the identifier held in its symbols-to-wild entry (preSymbolType),
 * using sprite names and height configuration from MachineSettings. It also stores both the Symbol
 * and this reel on the entry so later code can reach them. The other hooks are empty, and
 * shouldAnimateReel always returns true.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia {
	public class ReelSymbolsToWildSideExperience : ISideExperienceOnReel {
		private MachineSettings m_MachineSettings;
		private Reel reel;

		public ReelSymbolsToWildSideExperience(MachineSettings machine_settings, Reel reel) {
			this.m_MachineSettings = machine_settings;
			this.reel = reel;
		}

		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData) {
			foreach (ISideExperienceSymbolData sideExperienceData in symbolData.sideExperiences) {
				switch (sideExperienceData.type) {
					case SideExperienceDataType.SYMBOLS_TO_WILD_EXPERIENCE:
						SymbolsToWildSideExperienceSymbolData symbolsToWildData = (SymbolsToWildSideExperienceSymbolData)sideExperienceData;
						// Kept as an int: it is cast to OddsData.SYMBOLS only for the sprite
						// lookup, and setSymbol takes it as is.
						int preSymbolType = symbolsToWildData.preSymbolType;
						symbolsToWildData.symbol = symbol;
						symbolsToWildData.reel = reel;

						List<string> spriteNames = m_MachineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames((OddsData.SYMBOLS)preSymbolType);

						symbol.setSymbol(preSymbolType, spriteNames, m_MachineSettings.HEIGHT_CONFIGURATION);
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

		public void modifyReelBeforeAnimation(int reelIndex, ISpinResult previousSpinResult, ISpinResult currentSpinResult) {
		}

		public void HandleStripList(List<Symbol> stripList) {
		}
	}
}
