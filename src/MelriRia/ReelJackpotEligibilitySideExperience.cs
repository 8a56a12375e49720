/*
 * Grays out JACKPOT symbols while jackpot eligibility is off. HandleResultSymbol updates the
 * shared jackpotTagEligible flag from any eligibility entry and then tests the result symbol.
 * HandleStripList applies the same test to strip symbols, so it reads whatever value the latest
 * result call left.
 */
using System.Collections.Generic;

namespace MelriRia {
	public class ReelJackpotEligibilitySideExperience : ISideExperienceOnReel {
		private MachineSettings machineSettings;
		/// <summary>
		/// Starts true, so nothing is grayed before eligibility data arrives. Reset does not
		/// restore it, so the last value carries over.
		/// </summary>
		private bool jackpotTagEligible = true;

		public ReelJackpotEligibilitySideExperience(MachineSettings machineSettings) {
			this.machineSettings = machineSettings;
		}

		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData) {
			foreach (ISideExperienceSymbolData sideExperienceData in symbolData.sideExperiences) {
				switch (sideExperienceData.type) {
					case SideExperienceDataType.JACKPOT_ELIGIBILITY:
						JackpotEligibilitySideExperienceSymbolData jackpotEligibilityData = (JackpotEligibilitySideExperienceSymbolData)sideExperienceData;
						// If several eligibility entries appear, the last one wins.
						jackpotTagEligible = jackpotEligibilityData.IsEligible;
						break;
				}
			}

			if (symbol.dimensions.symbolIdentifier == OddsData.SYMBOLS.JACKPOT && !jackpotTagEligible) {
				symbol.GrayOutSprite();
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
			foreach (Symbol symbolObject in stripList) {
				if (symbolObject.dimensions.symbolIdentifier == OddsData.SYMBOLS.JACKPOT && !jackpotTagEligible) {
					symbolObject.GrayOutSprite();
				}
			}
		}
	}
}
