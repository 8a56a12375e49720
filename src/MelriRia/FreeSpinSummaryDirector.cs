using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Counts free spins as spin results arrive and yields one summary win when the run ends. The
	/// counters are kept across calls, so one instance must see every spin of a run, in order.
	/// </summary>
	public class FreeSpinSummaryDirector : ISideExperienceDirector
	{
		private bool inFreeSpinMode;
		private int totalFreeSpinsDisplayedInSummary;
		private int totalFreeSpinAmountPlayedByPlayer;
		private long totalWinnedAmount;

		public FreeSpinSummaryDirector()
		{

		}

		public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult) {

			//No experience for this director before any win lines are displayed.
			return null;
		}

		public IWin getExperienceWinAfterLines(ISpinResult spinResult) {

			//No experience for this director after the win lines are displayed.
			return null;
		}

		public IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition) {
			
			// Only the BEFORE_SPIN_END position is tracked; every other position returns null and
			// leaves the counters unchanged.
			if(winPosition == SideExperienceWinPosition.BEFORE_SPIN_END) {

				//hten there is no special handling required for the free spin summary, and the win can be sent through
				//immediately
				if (spinResult.spinResultType == SPIN_RESULT_TYPE.CASCADE) {
					CascadingSpinResult cascadingSpinResult = (CascadingSpinResult)spinResult;
					
					//if cascade happened, wait for cascade, otherwise send it nehind
					if (cascadingSpinResult.hasCascade) {
						return null;
					}
				}
				
				// The played total collects every award in the run, including retriggers, for the
				// summary screen.
				this.totalFreeSpinAmountPlayedByPlayer += spinResult.freeSpins;
				this.totalFreeSpinsDisplayedInSummary += spinResult.freeSpins;

				if (0 < spinResult.freeSpins) {
					// only true, if starting showing free games... The triggering spin does not get a free spin
					if (!this.inFreeSpinMode) {
						this.totalFreeSpinsDisplayedInSummary++;
					}
				}

				if(0 < this.totalFreeSpinsDisplayedInSummary) {
					// need to start displaying free games
					this.inFreeSpinMode = true;
				}

				if(this.inFreeSpinMode) {
					//Keep adding the wins that are in the queue and wait until everything is collected and win end message arrives, we can proceed to the summary screen
					this.totalWinnedAmount += spinResult.winAmount;
					this.totalFreeSpinsDisplayedInSummary--;


				}

				// The run ends when the remaining count reaches zero; the counter is then back at
				// zero for the next trigger.
				if (0 == this.totalFreeSpinsDisplayedInSummary && this.inFreeSpinMode) {
					// free spins sequence ended...
					this.inFreeSpinMode = false;
					FreeSpinsSummaryWin freeSpinsSummaryWin = null;

					// A run with no win gives no summary at all, but the counters are still reset.
					if(0 < this.totalWinnedAmount)
					{
						freeSpinsSummaryWin = new FreeSpinsSummaryWin(this.totalWinnedAmount,
							                                              this.totalFreeSpinAmountPlayedByPlayer);
					}
					this.totalWinnedAmount = 0;
					this.totalFreeSpinAmountPlayedByPlayer = 0;
					return freeSpinsSummaryWin;
				}
			}
			return null;
		}
		
		public void addExperienceDataToWin(ISpinResult spinResult, IWin win) {

		}
	}
}
