/*
 * Tags every symbol of a spin's result with whether the bet qualifies for jackpots. After
 * calculation it divides the total bet by the number of lines, stores that bet per line and
 * compares it with MINIMUM_BET_JACKPOT_ELIGIBILITY. After each cascade it repeats the tagging with
 * the stored value, so the after-calculation call must come first within a spin. The other
 * interface members return fixed values or do nothing.
 */
using System.Collections.Generic;
using MelriRia;
using UnityEngine;

namespace MelriRia
{
    /// <summary>
    /// The code for the Jackpot Eligibility Side Experience which decides which spins are eligible for use in the Jackpots
    /// This outputs a simple bool, isEligible, to each symbol on the reels.
    /// </summary>
    public class JackpotEligibilitySideExperience : ISideExperience
    {
        #region PRIVATE_VARS
        private MachineSettings m_MachineSettings;
        /// <summary>
        /// Bet per line kept from the last ModifyResultSetAfterCalculation; it stays 0 until that
        /// runs, which marks cascade results ineligible whenever the minimum is above 0.
        /// </summary>
        private int m_CurrentBetPerLine;
        #endregion

        public JackpotEligibilitySideExperience(MachineSettings machineSettings)
        {
            m_MachineSettings = machineSettings;
        }

        public bool ShouldRecalculateBigWinsAfterCalculation (ResultSet resultSet)
        {
            return false;
        }

        public bool shouldRewardScatter (ResultSet resultSet)
        {
            return false;
        }

        public void ModifyWinningSymbolsCombinationWinsAfterCalculation (List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
        {
        }

        public int GetAdditionalFreeSpins ()
        {
            return 0;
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
            return 0;
        }

        public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpins = false)
        {
        }

        public void SetOddsData(List<OddsData> oddsData)
        {

        }

        public void Reset()
        {
        
        }

        public void ModifyResultSetBeforeCalculation (ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins)
        {
        }   

        public void ModifyResultSetAfterCalculation (ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet)
        {
            // Integer division drops the remainder: a total bet of 250 over 20 lines gives 12, so
            // with a minimum of 13 the spin is ineligible; a line count of 0 throws a
            // DivideByZeroException.
            this.m_CurrentBetPerLine = (int)(totalBet / (int)this.m_MachineSettings.data.numberOfLines);

            this.SetJackpotEligibility(resultSet, (this.m_CurrentBetPerLine >= this.m_MachineSettings.MINIMUM_BET_JACKPOT_ELIGIBILITY));
        }

        public bool hasFollowUpSpin()
        {
            return false;
        }

        public void ModifyResultSetAfterCascade (ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
        {
            // Cascades are given no bet, so the value stored after calculation decides eligibility
            // here.
            this.SetJackpotEligibility(resultSet, (this.m_CurrentBetPerLine >= this.m_MachineSettings.MINIMUM_BET_JACKPOT_ELIGIBILITY));
        }

        public void addSideExperienceInitialData(ResultSet resultSet)
        {
            
        }

        public void OnAddedFreeSpins(int freeSpins)
        {
        }

        public void OnAddFlyingSackToSpinResult (ISpinResult spinresult)
        {
        }

        public void OnAddBonusToSpinResult (ISpinResult spinresult)
        {
        }

        public void onSpinEnded (ISpinResult spinResult)
        {
        }

        public ISideExperienceOdds getSideExperinceOddsParser ()
        {
            return null;
        }

        public void onGambleEnd (long gambleWin, long gambleBet)
        {
        }

        private void SetJackpotEligibility(ResultSet resultSet, bool isEligible)
        {
            // Indexed as [reel][row].
            ResultSymbolData[][] symbols = resultSet.actualSymbols;

            for (int i = 0; i < symbols.Length; i++)
            {
                // Every reel is walked to the length of the first reel, so the grid is taken to be
                // rectangular.
                for (int j = 0; j < symbols[0].Length; j++)
                {
                    // A new data object is built for every symbol on every call, so each cascade
                    // attaches fresh eligibility data to all symbols.
                    symbols[i][j].AddSideExperienceData(new JackpotEligibilitySideExperienceSymbolData(isEligible));
                }
            }
        }
    }

    /// <summary>
    /// Read-only holder for one symbol's eligibility, reported under the JACKPOT_ELIGIBILITY data
    /// type.
    /// </summary>
    public class JackpotEligibilitySideExperienceSymbolData : ISideExperienceSymbolData
    {
        private bool m_IsEligible;

        public JackpotEligibilitySideExperienceSymbolData (bool isEligible)
        {
            this.m_IsEligible = isEligible;
        }

        public bool IsEligible
        {
            get { return this.m_IsEligible; }
        }

        public SideExperienceDataType type
        {
            get { return SideExperienceDataType.JACKPOT_ELIGIBILITY; }
        }
    }
}
