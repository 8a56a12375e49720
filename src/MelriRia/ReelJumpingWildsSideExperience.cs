/*
 * Redraws a result symbol as the identifier stored in its jumping-wilds entry
 * (preSymbolIdentifier), using sprite names and height configuration from MachineSettings. It then
 * stores the Symbol back into that entry so later code can reach it. The other hooks are empty,
 * and shouldAnimateReel always returns true.
 */
using System.Collections.Generic;

namespace MelriRia {
	public class ReelJumpingWildsSideExperience : ISideExperienceOnReel {
		private string resourceRequestTag;
		private MachineSettings m_MachineSettings;
		private Reel reel;

		public ReelJumpingWildsSideExperience(MachineSettings machine_settings, string request_tag, Reel reel) {
			this.m_MachineSettings = machine_settings;
			this.resourceRequestTag = request_tag;
			this.reel = reel;
		}

		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData) {
			foreach (ISideExperienceSymbolData sideExperienceData in symbolData.sideExperiences) {
				switch (sideExperienceData.type) {
					case SideExperienceDataType.JUMPING_WILDS_EXPERIENCE:
						JumpingWildsSideExperienceSymbolData jumpingWildData = (JumpingWildsSideExperienceSymbolData)sideExperienceData;
						// The int is cast to OddsData.SYMBOLS only for the sprite lookup;
						// setSymbol takes the raw int.
						int jumpingWildIndentifier = jumpingWildData.preSymbolIdentifier;
						List<string> spriteNames = m_MachineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames((OddsData.SYMBOLS)jumpingWildIndentifier);
						symbol.setSymbol(jumpingWildIndentifier, spriteNames, m_MachineSettings.HEIGHT_CONFIGURATION);
						// Stored after setSymbol, so the entry refers to the symbol that has
						// already been redrawn.
						jumpingWildData.symbol = symbol;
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
