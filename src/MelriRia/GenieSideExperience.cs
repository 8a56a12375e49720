/*
 * Turns a random handful of visible symbols into Genie wilds before a spin's reward is calculated,
 * but only on an eligible spin. ModifyResultSetBeforeCalculation counts spins.
 * checkIfCanAddExperienceToSpin then allows the change only if a probability roll passes, there
 * are no sticky wilds, the cooldown has elapsed, a trial calculation finds no win of any kind, and
 * no Genie wild is already showing. On success every visible symbol gets a
 * GenieSideExperienceSymbolData, the changed symbols record their original identifiers, and the
 * result set gets a GenieSideExperienceResultData marker. The completion flag set at that point is
 * what canCompleteExperience reports until Reset clears it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class GenieSideExperience : ISideExperience
    {
        /// <summary>
        /// Owned here and handed out by getSideExperinceOddsParser, so values parsed into it set
        /// the probability, cooldown and count range used below.
        /// </summary>
        private readonly GenieSideExperienceOdds m_sideExperienceOdds = new GenieSideExperienceOdds();
        /// <summary>
        /// Symbol kinds that keep their identity; IsSymbolAllowedToChange casts a symbol's numeric
        /// identifier to OddsData.SYMBOLS and checks it against this list.
        /// </summary>
        private readonly List<OddsData.SYMBOLS> m_notAllowedTochange = new List<OddsData.SYMBOLS>() {
            OddsData.SYMBOLS.WILD,
            OddsData.SYMBOLS.SCATTER,
            OddsData.SYMBOLS.BONUS,
            OddsData.SYMBOLS.MYSTERY_BOX,
            OddsData.SYMBOLS.JACKPOT
        };

        private SpinResultsCalcualtor rewardCalculator;

        private int m_numOfLines;
        /// <summary>
        /// Spins since the last Genie placement; it goes up on every
        /// ModifyResultSetBeforeCalculation call and returns to zero only when symbols are changed,
        /// so the cooldown counts from the last trigger.
        /// </summary>
        private int currentSpinsCounter;

        private bool m_shouldSelfCompleteExperience;

        public GenieSideExperience(SpinResultsCalcualtor resultCalculator, int numOfLines)
        {
            this.m_numOfLines = numOfLines;
            this.rewardCalculator = resultCalculator;
        }

        public bool shouldRewardScatter(ResultSet resultSet)
        {
            return false;
        }

        public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
        {
            return false;
        }

        public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
        {
            // do nothing
        }

        public int GetAdditionalFreeSpins()
        {
            return 0;
        }

        public void onGambleEnd(long gambleWin, long gambleBet)
        {
            // do nothing
        }

        /// <summary>
        /// Both completion checks return the flag set when Genie wilds were placed; it stays true
        /// until Reset.
        /// </summary>
        public bool canCompleteExperience()
        {
            return m_shouldSelfCompleteExperience;
        }

        public bool canCompleteExperienceInCascade()
        {
            return m_shouldSelfCompleteExperience;
        }

        public void onSpinEnded(ISpinResult spinResult)
        {

        }

        public bool hasFollowUpSpin()
        {
            return false;
        }

        public long getReward()
        {
            return 0;
        }

        public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpin = false)
        {
            // do nothing
        }

        public void SetOddsData(List<OddsData> oddsData)
        {
            // do nothing
        }

        public void Reset()
        {
            m_shouldSelfCompleteExperience = false;
        }

        public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins)
        {
            // Counted before the check so the cooldown includes the current spin: with a cooldown
            // of 65, the 65th call after a trigger is the first that can pass.
            currentSpinsCounter++;
            if (checkIfCanAddExperienceToSpin(stickyWilds, resultSet))
            {
                System.Collections.Generic.List<ResultSymbolData> resultSymbolsList = new System.Collections.Generic.List<ResultSymbolData>();
                ResultSymbolData[][] visibleSymbols = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();
                // Unity's integer Range excludes its upper bound, so with the default range of 4
                // to 6 the target is 4 or 5 symbols.
                int numOfSymbolsToChange = UnityEngine.Random.Range(m_sideExperienceOdds.minNumOfWildsToChange, m_sideExperienceOdds.maxNumOfWildsToChange);
                // Keeps the chosen target for the analytics report, because numOfSymbolsToChange
                // is counted down in the loop; the report carries this target even if fewer
                // symbols could change.
                int numOfChangableSymbols = numOfSymbolsToChange;
                for (int i = 0; i < visibleSymbols.Length; i++)
                {
                    for (int j = 0; j < visibleSymbols[i].Length; j++)
                    {
                        resultSymbolsList.Add(visibleSymbols[i][j]);
                        // Every visible symbol gets Genie data, not just the changed ones, so the
                        // director can gather all of them; only changed symbols are flagged later.
                        visibleSymbols[i][j].AddSideExperienceData(new GenieSideExperienceSymbolData());
                    }
                }
                resultSet.AddSideExperienceResultData(new GenieSideExperienceResultData());
                // Each pick is removed whether or not it may change, so no symbol is tried twice.
                // If fewer allowed symbols are visible than the chosen count, the loop stops once
                // the list is empty.
                while (numOfSymbolsToChange > 0 && resultSymbolsList.Count > 0)
                {
                    var randomIndex = UnityEngine.Random.Range(0, resultSymbolsList.Count);
                    var symbol = resultSymbolsList[randomIndex];
                    var sucess = resultSymbolsList.Remove(symbol);
                    if (IsSymbolAllowedToChange(symbol))
                    {
                        string origitemIdentifier = symbol.itemIdentifier;
                        int origSymbolIdentifier = symbol.symbolIdentifier;

                        // Genie_Wild is the item that checkIfCanAddExperienceToSpin looks for on
                        // later spins, and the new identifiers are what the reward calculation
                        // sees.
                        symbol.itemIdentifier = "Genie_Wild";
                        symbol.symbolIdentifier = 10;

                        // Fetches the Genie data added in the loop above; initSymbolData keeps the
                        // original identifiers and flags the symbol as changed.
                        GenieSideExperienceSymbolData ge = (GenieSideExperienceSymbolData)symbol.sideExperiences.Find(sd => sd.type == SideExperienceDataType.GENIE_SIDE_EXPERIENCE);
                        ge.initSymbolData(origitemIdentifier, origSymbolIdentifier);
                        numOfSymbolsToChange--;
                    }
                }
                this.currentSpinsCounter = 0;
                AnalyticsManager.instance.reportEventWithStandardParameters("genie_symbols_count", new Dictionary<string, string> { { "count", numOfChangableSymbols.ToString() } });

                m_shouldSelfCompleteExperience = true;
            }
        }

        private bool IsSymbolAllowedToChange(ResultSymbolData symbol)
        {
            return !m_notAllowedTochange.Contains((OddsData.SYMBOLS)symbol.symbolIdentifier);
        }

        private bool checkIfCanAddExperienceToSpin(bool stickyWilds, ResultSet resultSet)
        {
            // Cheapest test first: with the default odds of 0.00769, a draw of 0.5 fails here, and
            // only draws up to 0.00769 continue.
            if (Random.Range(0f, 1f) > m_sideExperienceOdds.ExperienceDisplayOdds)
            {
                return false;
            }

            if (stickyWilds)
            {
                return false;
            }

            if (currentSpinsCounter < m_sideExperienceOdds.spinsCoolDown)
            {
                return false;
            }

            // Trial calculation of the unchanged result set; any bonus, jackpot, scatter, line win
            // or side-experience win keeps the Genie off this spin, so it only appears on
            // otherwise empty spins.
            var spinResult = this.rewardCalculator.calculate(resultSet, 1, m_numOfLines, new Jackpot(1, 1, 1), resultSet.SackWin);
            if (spinResult.hasBonus ||
                spinResult.hasJackpot ||
                spinResult.hasScatter ||
                spinResult.winAmount > 0 ||
                spinResult.sideExperincesWins > 0
                )
            {
                return false;
            }

            // Rejects a spin whose visible symbols already include a Genie_Wild item.
            ResultSymbolData[][] visibleSymbols = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();
            for (int i = 0; i < visibleSymbols.Length; i++)
            {
                for (int j = 0; j < visibleSymbols[i].Length; j++)
                {
                    if (visibleSymbols[i][j].itemIdentifier == "Genie_Wild")
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet)
        {
            // do nothing
        }

        public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
        {
            // do nothing
        }

        public void addSideExperienceInitialData(ResultSet resultSet)
        {
            // do nothing
        }

        public void OnAddedFreeSpins(int freeSpins) { }

        public ISideExperienceOdds getSideExperinceOddsParser()
        {
            return this.m_sideExperienceOdds;
        }


        public void OnAddFlyingSackToSpinResult(ISpinResult spinResult)
        {
        }

        public void OnAddBonusToSpinResult(ISpinResult spinResult)
        {
        }

    }
}
