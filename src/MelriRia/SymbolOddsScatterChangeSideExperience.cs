/*
 * When a spin lands a scatter, draws a symbol by weighted random choice and, during the free spins
 * that follow, raises its odds and tags row 0 of five reels with it.
 * ModifyResultSetBeforeCalculation runs a preliminary calculation to detect the scatter. It draws
 * a symbol only when the free spin counter is 0, adds the awarded spins, and takes one off per
 * free spin. ModifyOddsData rewrites the odds lists for the last drawn symbol, so the two share
 * the chosen symbol and the counter.
 */
namespace MelriRia
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	
	public class SymbolOddsScatterChangeSideExperience : ISideExperience
	{
		private readonly MachineSettings machineSettings;
		private SymbolOddsScatterChangeSideExperienceOdds symbolOddsScatterChangeSideExperienceOdds;
		private SpinResultsCalcualtor resultCalculator;
		private bool isLost;
        private const int MAX_COLUMNS = 25;
        private const int LINE_MULTIPLIER = 1;
        private const int BET_MULTIPLIER = 1;
		private readonly SideExperiencesConfiguration sideExperiencesConfiguration;
		private bool m_shouldOddsBeChnaged = false;
		/// <summary>
		/// One-based index returned by pickRandomSymbol, 0 until the first pick; every use
		/// subtracts 1, so a pick of 3 becomes OddsData.SYMBOLS value 2.
		/// </summary>
		private int m_chosenSymbol = 0;
		/// <summary>
		/// Free spins awarded by scatters minus free spins played; a new symbol is drawn only when
		/// this is 0 at the time a scatter lands.
		/// </summary>
		private int freeSpinsAmountLeft = 0;
		
		public SymbolOddsScatterChangeSideExperience(SpinResultsCalcualtor resultCalculator, MachineSettings machineSettings)
		{
			this.symbolOddsScatterChangeSideExperienceOdds = new SymbolOddsScatterChangeSideExperienceOdds(machineSettings);
			this.resultCalculator = resultCalculator;
			this.machineSettings = machineSettings;
			this.sideExperiencesConfiguration = machineSettings.data.sideExperiencesConfiguration;
		}

        // shouldn't rc all the big win if side experience succeded, 
        public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
        {
			return false;
        }
		
		public bool shouldRewardScatter(ResultSet resultSet)
		{
			return false;
		}

		public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
		{
		}
		
		public int GetAdditionalFreeSpins()
		{
			return 0;
		}
		
		public void onGambleEnd(long gambleWin, long gambleBet)
		{
		}
		
		public bool canCompleteExperience()
		{
			return true;
		}
		
		public bool canCompleteExperienceInCascade()
		{
			return true;
		}
		
		public long getReward()
		{
			return 0L;
		}
		
		public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpins)
		{
			ModifyOdds(oddsData, inFreeSpins);
		}
		
		public void SetOddsData(List<OddsData> oddsData)
		{
		}
		
		public void Reset()
		{
		}
	
        public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
		{
		}
		
		public void addSideExperienceInitialData(ResultSet resultSet)
		{
		}
		
		public void OnAddedFreeSpins(int freeSpins)
		{
		}
		
		public void onSpinEnded(ISpinResult spinResult)
		{
		}
		
		public void OnAddFlyingSackToSpinResult(ISpinResult spinresult)
		{
		}
		
		public void OnAddBonusToSpinResult(ISpinResult spinresult)
		{
		}
		
		public ISideExperienceOdds getSideExperinceOddsParser()
		{
			return symbolOddsScatterChangeSideExperienceOdds;
		}
		
		public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins)
		{
			isLost = false;
			
			// The result set is calculated here only to learn whether it holds a scatter and how
			// many free spins it grants.
			SpinResult result = resultCalculator.calculate(resultSet, LINE_MULTIPLIER, MAX_COLUMNS, new Jackpot(BET_MULTIPLIER, LINE_MULTIPLIER, BET_MULTIPLIER), resultSet.SackWin);
			if (result.hasScatter)
			{
				// A scatter with 10 free spins and a counter of 0 draws a symbol and leaves the
				// counter at 10; a later retrigger keeps that symbol and only adds its spins.
				if (freeSpinsAmountLeft == 0)
				{
					m_chosenSymbol = pickRandomSymbol();
					SymbolOddsScatterChangeSideExperienceResultData data = new SymbolOddsScatterChangeSideExperienceResultData();
					data.OddsIncreaseForChosenSymbol = (int)this.symbolOddsScatterChangeSideExperienceOdds.oddsIncreaseForChosenSymbol;
					data.ChosenSymbol = m_chosenSymbol;
					resultSet.AddSideExperienceResultData(data);
				}
				
				freeSpinsAmountLeft += result.freeSpins;
			}
			else
			{
				isLost = true;
			}

			if (inFreeSpins)
			{
				freeSpinsAmountLeft--;

				m_shouldOddsBeChnaged = inFreeSpins;
            	// Zero-based as in ModifyOdds; one instance is shared by row 0 of reels 0 to 4, so
            	// actualSymbols needs at least five columns.
            	var data2 = new SymbolOddsScatterChangeSideExperienceSymbolData(m_chosenSymbol - 1, (int)symbolOddsScatterChangeSideExperienceOdds.oddsIncreaseForChosenSymbol);
				resultSet.actualSymbols[0][0].AddSideExperienceData(data2);
				resultSet.actualSymbols[1][0].AddSideExperienceData(data2);
				resultSet.actualSymbols[2][0].AddSideExperienceData(data2);
				resultSet.actualSymbols[3][0].AddSideExperienceData(data2);
				resultSet.actualSymbols[4][0].AddSideExperienceData(data2);
			}
		}

        private void ModifyOdds(List<OddsData> oddsData, bool inFreeSpins)
		{
			if (inFreeSpins)
            {
                foreach (OddsData odds in oddsData)
				{
					if (odds != null)
					{
                		// Both calls target the same zero-based symbol; the first gets a key built
                		// from the enum name plus a published suffix and the truncated increase,
                		// the second is given 0.
                		odds.setOddsForSymbol((OddsData.SYMBOLS)(m_chosenSymbol - 1), ((OddsData.SYMBOLS)(m_chosenSymbol - 1)).ToString() + LanguageID.getPublishedKey("odds_ss"), (int)symbolOddsScatterChangeSideExperienceOdds.oddsIncreaseForChosenSymbol);
						odds.setOddForSymbol((OddsData.SYMBOLS)(m_chosenSymbol - 1), 0);
					}
				}
            }
		}

		private int pickRandomSymbol()
		{
			// choosing a symbol randomly according to an odds that was given to us from the server in the machine configurations.
			int totalSymbolsOdds = 0;
			
			for (int i = 0; i < symbolOddsScatterChangeSideExperienceOdds.oddsPerSymbol.Length; i++)
			{
				totalSymbolsOdds += (int)symbolOddsScatterChangeSideExperienceOdds.oddsPerSymbol[i];
			}

			int randomRollSymbol = UnityEngine.Random.Range(0, totalSymbolsOdds);
			
			totalSymbolsOdds = 0;
			
			// Walks the running sum until it passes the roll: weights 5, 3, 2 give a total of 10,
			// and a roll of 6 is passed at the second entry, so 2 is returned. If all weights are
			// zero the roll is 0, no sum exceeds it, and 1 is returned.
			for (int i = 0; i < symbolOddsScatterChangeSideExperienceOdds.oddsPerSymbol.Length; i++)
			{
				totalSymbolsOdds += (int)symbolOddsScatterChangeSideExperienceOdds.oddsPerSymbol[i];
				if (totalSymbolsOdds > randomRollSymbol)
                {
					return i + 1;
				}
			}
			
			return 1;
		}

		public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet)
		{
		}
		
		public bool hasFollowUpSpin()
		{
			return false;
		}
	}
}
