/*
 * Handles wild-multiplier result symbols. HandleResultSymbol marks each symbol animatable. For a
 * wild-multiplier entry it either restores the original identifier or, for WILD_MULTI with the
 * special-sprite option, draws a sprite chosen by the multiplier. It then turns off the symbol's
 * own animation and hands the Symbol and reel to the entry. Reset finds the scene's multiplier
 * animation controller and resets its animations.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia {
	public class ReelWildMultiplierSideExperience : ISideExperienceOnReel {
		private Reel reelObject;
		private string resourceRequestTag = string.Empty;
		private MachineSettings machineSettings;

		public ReelWildMultiplierSideExperience(string resourceRequestTag, MachineSettings machineSettings, Reel reelObject) {
			this.reelObject = reelObject;
			this.resourceRequestTag = resourceRequestTag;
			this.machineSettings = machineSettings;
		}

		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData) {
			// Default for every symbol; only a wild-multiplier entry turns it off below.
			symbol.shouldAnimate = true;
			foreach (ISideExperienceSymbolData sideExperienceData in symbolData.sideExperiences) {
				switch (sideExperienceData.type) {
					case SideExperienceDataType.WILD_MULTIPLIER_EXPERIENCE:
						WildMultiplierSideExperienceSymbolData wildMultiplierData = (WildMultiplierSideExperienceSymbolData)sideExperienceData;
						int symbolIdentifier = wildMultiplierData.origSymbolIdentifier;
						List<string> spriteNames = machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames((OddsData.SYMBOLS)symbolIdentifier);
						// Three cases. An original other than WILD_MULTI is restored. WILD_MULTI
						// with hasSpecialSprite gets a per-multiplier sprite. WILD_MULTI without
						// that option keeps its current sprite.
						if (symbolIdentifier != (int)OddsData.SYMBOLS.WILD_MULTI) {
							symbol.setSymbol(symbolIdentifier, spriteNames, machineSettings.HEIGHT_CONFIGURATION);
						} else if (machineSettings.data.sideExperiencesConfiguration.wildMultiplierSideExperienceConfiguration.hasSpecialSprite) {
							// The sprite name is built from the multiplier, for example multiplier
							// 3 gives symbol_wild_multi3. This replaces the names looked up above.
							spriteNames = new List<string>() { "symbol_wild_multi" + wildMultiplierData.multiplier };
							symbol.setSymbol(symbolIdentifier, spriteNames, machineSettings.HEIGHT_CONFIGURATION);
						}
						symbol.shouldAnimate = false;
						wildMultiplierData.symbol = symbol;
						wildMultiplierData.reelObject = reelObject;
						break;
				}
			}
		}

		public void OnReelMovementStop(int reelIndex) {
		}

		public void Reset() {
			// The controller is searched for on each Reset rather than cached, so one created
			// after construction is still found; with none in the scene, Reset does nothing.
			WildMultiplierAnimationController wildMultiplierAnimationController = UnityEngine.Object.FindObjectOfType<WildMultiplierAnimationController>();
			if (wildMultiplierAnimationController != null && wildMultiplierAnimationController != null) {
				wildMultiplierAnimationController.resetAnimations();
			}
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
