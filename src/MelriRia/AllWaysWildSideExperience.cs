/*
 * Turns one whole reel into the all-ways-wild form, either on the initial grid or before each spin
 * is calculated. The reel is picked by weight from the odds parser, which is exposed so outside
 * code can parse new weights into it. The configuration decides whether this runs on every spin or
 * only in free spins. It also decides which identifier table is used. Every other hook is a no-op
 * or returns false or zero, so this experience never grants rewards, free spins or follow-up
 * spins.
 */
namespace MelriRia
{
    public class AllWaysWildSideExperience : ISideExperience
    {
        /// <summary>
        /// Starts with the default reel weights until someone calls Parse on the instance returned
        /// by getSideExperinceOddsParser.
        /// </summary>
        private AllWaysWildSideExperienceOdds oddsParser = new AllWaysWildSideExperienceOdds();
        private AllWaysWildConfiguration configuration;

        public AllWaysWildSideExperience(MachineSettings machine_settings)
        {
            this.configuration = machine_settings.data.sideExperiencesConfiguration.allWaysWildConfiguration;
        }

        public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
        {
            return false;
        }

        public bool shouldRewardScatter(ResultSet resultSet)
        {
            return false;
        }

        public void ModifyWinningSymbolsCombinationWinsAfterCalculation(System.Collections.Generic.List<WinningSymbolsCombination> lineWins, System.Collections.Generic.List<WinningSymbolsCombination> specialWins)
        {
        }

        public int GetAdditionalFreeSpins()
        {
            return 0;
        }

        public void onGambleEnd(long gambleWin, long gambleBet)
        {
        }

        public void ModifyOddsData(System.Collections.Generic.List<OddsData> oddsData, bool inFreeSpin = false)
        {
        }

        public void onSpinEnded(ISpinResult spinResult)
        {
        }

        public bool canCompleteExperience()
        {
            return false;
        }

        public bool canCompleteExperienceInCascade()
        {
            return false;
        }

        public bool hasFollowUpSpin()
        {
            return false;
        }

        public long getReward()
        {
            return 0;
        }

        public void SetOddsData(System.Collections.Generic.List<OddsData> oddsData)
        {
        }

        public void Reset()
        {
        }

        public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins)
        {
            // In scatter-only mode, normal spins are left untouched and only free spins get a
            // converted reel.
            if (configuration.onlyInScatter && !inFreeSpins)
            {
                return;
            }

            // Both identifier tables are indexed from the same weighted pick, so each table needs
            // an entry for every reel that can be chosen.
            int random = getRandomReelFromOdds();
            string id;
            if (configuration.onlyInScatter)
            {
                id = getIdentifierForScatter(random);
            }
            else
            {
                id = getIdentifierForReel(random);
            }
            // Only the chosen reel's row of the grid is converted; the other reels keep their
            // calculated symbols.
            SetAllWaysWildForOwner(resultSet.actualSymbols[random], id);
        }

        private string getIdentifierForReel(int reel)
        {
            return configuration.itemIdentifiersForReel[reel];
        }

        private string getIdentifierForScatter(int reel)
        {
            // The scatter table is shifted by one. With the default weights only reels 1 to 3 can
            // be picked, so they map to entries 0 to 2.
            return configuration.itemIdentifiersForReelScatter[reel - 1];
        }

        public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet)
        {
        }

        public void ModifyResultSetAfterCascade(ResultSet resultSet, System.Collections.Generic.List<ResultSymbolData> cascadedSymbols)
        {
        }

        public void addSideExperienceInitialData(ResultSet resultSet)
        {
            // The initial grid is converted only in the every-spin mode; scatter-only mode waits
            // for free spins.
            if (configuration.onlyInScatter)
            {
                return;
            }

            int random = getRandomReelFromOdds();
            SetAllWaysWildForOwner(resultSet.actualSymbols[random], getIdentifierForReel(random));
        }

        public void OnAddedFreeSpins(int freeSpins)
        {
        }


        public ISideExperienceOdds getSideExperinceOddsParser()
        {
            return oddsParser;
        }

        public void OnAddFlyingSackToSpinResult(ISpinResult spinResult)
        {
        }

        public void OnAddBonusToSpinResult(ISpinResult spinResult)
        {
        }

        /// <summary>
        /// Each symbol on the reel gets the same item identifier and symbol identifier 10, and gets
        /// a fresh symbol-data marker appended to any side-experience data it already has.
        /// </summary>
        private void SetAllWaysWildForOwner(ResultSymbolData[] symbols, string itemIdentifier)
        {
            foreach (ResultSymbolData symbolData in symbols)
            {
                symbolData.itemIdentifier = itemIdentifier;
                symbolData.symbolIdentifier = 10;
                symbolData.sideExperiences.Add(new AllWaysWildSideExperienceSymbolData());
            }
        }

        /// <summary>
        /// Does a cumulative weighted pick. With the defaults {0,4,7,10,0} the total is 21 and the
        /// draw is 0 to 20: draws 0–3 give reel 1, 4–10 give reel 2, and 11–20 give reel 3.
        /// Zero-weight reels are never picked.
        /// </summary>
        private int getRandomReelFromOdds()
        {
            int totalOdds = 0;
            for (int i = 0; i < oddsParser.AllWaysWildReelOdds.Length; ++i)
            {
                totalOdds += oddsParser.AllWaysWildReelOdds[i];
            }

            // The integer overload excludes the upper bound, so the draw always falls below the
            // last cumulative sum when the total is positive.
            int random = UnityEngine.Random.Range(0, totalOdds);

            int counter = 0;
            for (int i = 0; i < oddsParser.AllWaysWildReelOdds.Length; ++i)
            {
                counter += oddsParser.AllWaysWildReelOdds[i];
                if (random < counter)
                {
                    return i;
                }
            }

            // Reached only when no cumulative weight exceeds the draw, as with all weights zero,
            // and then reel 0 is used.
            return 0;
        }
    }
}
