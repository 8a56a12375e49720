/*
 * Links each free-spin-number-generator entry in a result symbol's side-experience data to the
 * on-screen Symbol and to the Reel given to the constructor, so code holding that entry can reach
 * both. The other reel hooks do nothing, and shouldAnimateReel always allows animation.
 */
using System.Collections.Generic;

namespace MelriRia {
	public class ReelFreeSpinNumberGeneratorSideExperience : ISideExperienceOnReel {
		private string resourceRequestTag;
		private MachineSettings machineSettings;
		private Reel reel;

		public ReelFreeSpinNumberGeneratorSideExperience(string resourceRequestTag, MachineSettings machineSettings, Reel reel) {
			this.resourceRequestTag = resourceRequestTag;
			this.machineSettings = machineSettings;
			this.reel = reel;
		}

		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData) {
			foreach (ISideExperienceSymbolData sideExperienceData in symbolData.sideExperiences) {
				switch (sideExperienceData.type) {
					case SideExperienceDataType.FREE_SPIN_NUMBER_GENERATOR:
						// The cast relies on the type tag matching the concrete class; a
						// mismatched pair throws InvalidCastException here.
						FreeSpinNumberGeneratorSymbolData freeSpinData = (FreeSpinNumberGeneratorSymbolData)sideExperienceData;
						freeSpinData.Symbol = symbol;
						freeSpinData.Reel = reel;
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
