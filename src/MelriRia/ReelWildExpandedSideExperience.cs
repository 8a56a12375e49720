/*
 * Handles expanded-wild result symbols together with the scene's expanded-wild animation
 * controller. The constructor finds the controller once. HandleResultSymbol marks each symbol
 * animatable; for an expanded-wild entry it restores the original identifier, turns off the
 * symbol's own animation and hands the Symbol and Reel to the entry. OnReelMovementStop and Reset
 * forward to the controller when one was found.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia {
	public class ReelWildExpandedSideExperience : ISideExperienceOnReel {
		private string resourceRequestTag = string.Empty;
		private MachineSettings machineSettings;
		private WildExpandedAnimationControllerBase wildExpandedAnimationController;
		private Reel reel;

		public ReelWildExpandedSideExperience(string resourceRequestTag, MachineSettings machineSettings, Reel reel) {
			this.resourceRequestTag = resourceRequestTag;
			this.machineSettings = machineSettings;

			// Looked up only here; if no controller exists at construction, the null checks below
			// turn the stop and reset hooks into no-ops.
			this.wildExpandedAnimationController = UnityEngine.Object.FindObjectOfType(typeof(WildExpandedAnimationControllerBase)) as WildExpandedAnimationControllerBase;
			this.reel = reel;
		}

		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData) {
			// Default for every symbol; only an expanded-wild entry turns it off below, so symbols
			// without one animate normally.
			symbol.shouldAnimate = true;
			foreach (ISideExperienceSymbolData sideExperienceData in symbolData.sideExperiences) {
				switch (sideExperienceData.type) {
					case SideExperienceDataType.EXPANDED_WILD_EXPERIENCE:
						WildExpandedSideExperienceSymbolData wildExpandedData = (WildExpandedSideExperienceSymbolData)sideExperienceData;
						int symbolIdentifier = wildExpandedData.origSymbolIdentifier;
						List<string> spriteNames = machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames((OddsData.SYMBOLS)symbolIdentifier);
						// Skips the redraw when the original identifier is WILD_EXPANDED itself;
						// any other original is restored.
						if (symbolIdentifier != (int)OddsData.SYMBOLS.WILD_EXPANDED) {
							symbol.setSymbol(symbolIdentifier, spriteNames, machineSettings.HEIGHT_CONFIGURATION);
						}
						symbol.shouldAnimate = false;
						wildExpandedData.symbol = symbol;
						wildExpandedData.reel = reel;
						break;
				}
			}
		}

		public void OnReelMovementStop(int reelIndex) {
			if (wildExpandedAnimationController != null) {
				// Clears the expanded wilds belonging to the reel that just stopped, identified by
				// its index.
				wildExpandedAnimationController.destroyExpandedWildSymbols(reelIndex);
			}
		}

		public void Reset() {
			if (wildExpandedAnimationController != null) {
				wildExpandedAnimationController.resetAnimations();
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
