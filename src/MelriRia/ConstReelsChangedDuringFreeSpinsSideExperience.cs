/*
 * During free spins, switches a constant-reel symbol generator to a tagged set of feature reels
 * chosen by the free-spin award, and after each spin turns wilds into one of the feature's listed
 * symbols. OnAddedFreeSpins has to run first: when the counter is zero it picks the tag and
 * replacement list, then adds to the counter. ModifyResultSetAfterCalculation counts the spins
 * down and restores the original reels on the last one. Cascades reuse the same wild replacement
 * without touching the counter. Most other interface hooks return fixed values or do nothing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MelriRia
{
	public class ConstReelsChangedDuringFreeSpinsSideExperience : ISideExperience 
    {
        SymbolsGeneratorConstReel symbolGenerator;
        FeatureReels[] FreeSpinsReels;

        /// <summary>
        /// Spins left in the feature; 0 means no feature reels are active.
        /// </summary>
        int numberOfFreeSpinsRemaining;
        /// <summary>
        /// Item names that wilds may become; each must be a member name of OddsData.SYMBOLS for
        /// Enum.Parse to succeed.
        /// </summary>
        List<string> firstFreeSpinSymbols;
        string featureReelsTag;

        SymbolsGeneratorConstReel originalReel;

        public ConstReelsChangedDuringFreeSpinsSideExperience(ISymbolsGenerator symbolsGenerator, FeatureReels[] featureReels)
        {
            FreeSpinsReels = featureReels;
            // A generator of any other type makes this cast throw InvalidCastException.
            symbolGenerator = (SymbolsGeneratorConstReel)symbolsGenerator;
        }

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


        public void onSpinEnded(ISpinResult spinResult)
        {
            
        }

        public bool canCompleteExperienceInCascade()
        {
            return true;
        }

        public long getReward()
        {
            return 0;
        }

        public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpin = false)
        {
            
        }

        public void SetOddsData(List<OddsData> oddsData)
        {
            
        }

        public void Reset()
        {
            
        }

        public bool hasFollowUpSpin()
        {
            return false;
        }

        public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins)
        {
            
        }

        /// <summary>
        /// On the last remaining spin, or when none remain, the original reels come back instead of
        /// replacing wilds. For example, 3 remaining gives two spins with replacement, then a reset
        /// on the third. Before that the feature reels are set again for the next spin, since a
        /// generator may put its own strips back after each spin.
        /// </summary>
        public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet)
        {
            if (numberOfFreeSpinsRemaining > 1)
            {
                replaceWildItems(resultSet);
                numberOfFreeSpinsRemaining--;
                symbolGenerator.SetConstantReelsDefinitionsByTag(featureReelsTag);
            }
            else
            {
                symbolGenerator.resetReelToOriginalReel();
                numberOfFreeSpinsRemaining = 0;
            }
        }

        public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
        {
            // Uses the replacement list chosen by OnAddedFreeSpins; before that, the list is null
            // and a reel with two or more wilds throws.
            replaceWildItems(resultSet);
        }

        public void addSideExperienceInitialData(ResultSet resultSet)
        {
            
        }

        public ISideExperienceOdds getSideExperinceOddsParser()
        {
            return null;
        }

        public void OnAddedFreeSpins(int freeSpins)
        {

            // A retrigger while spins remain only extends the count and keeps the current reels
            // and list, e.g. 10 awarded and then 5 more mid-feature gives 15 on the first set.
            if (freeSpins > 0 && numberOfFreeSpinsRemaining == 0)
            {
                featureReelsTag = getTagForFreeSpins(freeSpins);
                symbolGenerator.SetConstantReelsDefinitionsByTag(featureReelsTag);
            }

            numberOfFreeSpinsRemaining += freeSpins;

        }

        public void OnAddFlyingSackToSpinResult(ISpinResult spinResult)
        {

        }

        public void OnAddBonusToSpinResult(ISpinResult spinResult)
        {

        }

     
        /// <summary>
        /// The first entry whose freeSpins equals the award wins, and it also sets
        /// firstFreeSpinSymbols as a side effect.
        /// </summary>
        string getTagForFreeSpins(int eventFreeSpins)
        {
            foreach (FeatureReels feature in FreeSpinsReels)
            {
                if (feature.freeSpins == eventFreeSpins)
                {
                    firstFreeSpinSymbols = feature.symbolsToWild;
                    return feature.fetuareReelsTag;
                }
            }

            LogManager.sharedManager.LogError("ConstReelsChangedDuringFreeSpinsSideExperience no feature reels found for free spins amount");
            // With no match, the first entry is used after logging; an empty array throws
            // IndexOutOfRangeException here.
            firstFreeSpinSymbols = FreeSpinsReels[0].symbolsToWild;
            return FreeSpinsReels[0].fetuareReelsTag;
        }

        /// <summary>
        /// Reel 0 is skipped. Only reels holding at least two wilds are changed, and each one gets a
        /// single shared replacement.
        /// </summary>
        void replaceWildItems(ResultSet resultSet)
        {
            ResultSymbolData[][] results = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();

            for (int i = 1; i < results.Length; i++)
            {
                int numberOfWilds = numberOfWildsForReel(results[i]);

                if (numberOfWilds > 1)
                {
                    // Random.Range with int bounds excludes the upper bound; an empty list makes
                    // the indexing throw.
                    string replacementIdentifier = firstFreeSpinSymbols[UnityEngine.Random.Range(0, firstFreeSpinSymbols.Count)];

                    for (int n = 0; n < results[0].Length; n++)
                    {
                        if (results[i][n].symbolIdentifier == (int)OddsData.SYMBOLS.WILD)
                        {
                            // The item name and the numeric symbol id are updated together so the
                            // two stay consistent; a name that is not in OddsData.SYMBOLS throws.
                            results[i][n].itemIdentifier = replacementIdentifier;
                            results[i][n].symbolIdentifier = (int)Enum.Parse(typeof(OddsData.SYMBOLS), replacementIdentifier);

                            // Tags the changed position with side-experience data that refers back
                            // to this result symbol.
                            results[i][n].AddSideExperienceData(new ConstReelsChangedDuringFreeSpinsSymbolData(results[i][n]));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Counts wilds on one reel by their numeric symbol id.
        /// </summary>
        int numberOfWildsForReel(ResultSymbolData[] reelResults)
        {
            int numberOfWilds = 0;

            for (int i = 0; i < reelResults.Length; i ++)
            {
                if (reelResults[i].symbolIdentifier == (int)OddsData.SYMBOLS.WILD)
                {
                    numberOfWilds++;
                }
            }

            return numberOfWilds;
        }
    }
}
