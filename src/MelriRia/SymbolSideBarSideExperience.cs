/*
 * Tracks a per-machine symbol collection bar. After each spin or cascade it counts landed symbols
 * that match the current target symbol and adds a reward scaled by the last nonzero spent total
 * bet for each one. Count, reward, goal and target are saved through PlayerPreferencesWriter under
 * keys ending in the machine tag. When the count reaches the goal, a different target is chosen
 * and saved, and canCompleteExperience turns true. getReward then saves the next goal and zeroes
 * the saved count and reward, but the fields in memory keep their values until Reset reads the
 * saved ones back.
 */
using System.Collections.Generic;
using UnityEngine;


namespace MelriRia
{
    public class SymbolSideBarSideExperience : ISideExperience
    {
        /// <summary>
        /// Key prefixes for saved values; each is joined with m_machineTag so every machine keeps
        /// separate progress, e.g. "CURRENT_GOAL" + tag.
        /// </summary>
        public static readonly string CURRENT_GOAL                             = "CURRENT_GOAL";
        public static readonly string NUMBER_OF_CURRENTLY_COLLECTED_SYMBOLS_STRING = "NUMBER_OF_CURRENTLY_COLLECTED_SYMBOLS_STRING";
        public static readonly string CURRENT_REWARD_STRING                    = "CURRENT_REWARD_STRING";
        public static readonly string CURRENT_SYMBOL_TO_COLLECT                = "CURRENT_SYMBOL_TO_COLLECT";

        private SymbolSideBarSideExperienceOdds _symbolSideBarOddsParser;
        /// <summary>
        /// Symbols needed to fill the bar; the initial 100 is replaced in Reset by the saved goal
        /// or, on first run, the odds parser goal.
        /// </summary>
        private int _goal = 100;
        private long _currentReward;
        private int _numberOfCurrentlyCollectedSymbols;
        private string _currentSymbolToCollect;
        
        private string m_machineTag;
        /// <summary>
        /// Candidate targets from the caller; when this list is empty, GetRandomSymbolToCollect
        /// falls back to the default list below.
        /// </summary>
        private List<string> m_listOfPossibleSymbolsToCollect;
        /// <summary>
        /// Besides being the fallback candidates, index i of this list is the name matched against
        /// symbolIdentifier i, e.g. identifier 4 matches "WF_CARD_SYMBOL_A".
        /// </summary>
        private List<string> m_listOfDefaultPossibleSymbolsToCollect = new List<string>()
        {
            "WF_CARD_SYMBOL_10",
            "WF_CARD_SYMBOL_J",
            "WF_CARD_SYMBOL_Q",
            "WF_CARD_SYMBOL_K",
            "WF_CARD_SYMBOL_A",
            "WF_SYMBOL_01",
            "WF_SYMBOL_02",
            "WF_SYMBOL_03"
        };
        /// <summary>
        /// Last nonzero spent total bet, the base of each per-symbol reward; it stays 25 until a
        /// spin reports a nonzero bet.
        /// </summary>
        private long m_modifier = 25;


        public SymbolSideBarSideExperience( string machineTag, List<string> listOfPossibleSymbolsToCollect,
                                            SymbolSideBarConfiguration symbolSideBarConfiguration)
        {
            // The parser and tag must exist before Reset, which reads the parser goal as a default
            // and builds keys from the tag.
            _symbolSideBarOddsParser = new SymbolSideBarSideExperienceOdds( symbolSideBarConfiguration );
            m_machineTag = machineTag;
            m_listOfPossibleSymbolsToCollect = listOfPossibleSymbolsToCollect;
            // Reset also calls GetRandomSymbolToCollect, so the candidate list has to be assigned
            // before this call.
            Reset();
        }

        public bool ShouldRecalculateBigWinsAfterCalculation( ResultSet resultSet )
        {
            return false;
        }

        public int GetAdditionalFreeSpins()
        {
            return 0;
        }

        public void SetOddsData(List<OddsData> oddsData)
        {
        }

        public bool hasFollowUpSpin()
        {
            return false;
        }

        public void ModifyWinningSymbolsCombinationWinsAfterCalculation( List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins )
        {
        }

        public void ModifyResultSetAfterCalculation( ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet )
        {
            // If we get something that results in a spent total bet of 0, keep the previous value. Fringe case. Shouldn't happen, but it might.
            if( spentTotalBet == 0 )
            {
                spentTotalBet = m_modifier;
            }
            else
            {
                // Remembered so cascades, which get no bet, and later zero-bet spins reuse the
                // last real bet.
                m_modifier = spentTotalBet;
            }
            
            SymbolsArray symbolsArray = resultSet.actualSymbolsArray;
            // Only symbols inside the visible dimensions are counted.
            List<ResultSymbolData> resultInsideDimensions = symbolsArray.getResultSymbolsListWithinDimensions();
            // First match by numeric identifier through the default name list; identifiers at or
            // past its count never match. E.g. target "WF_SYMBOL_01" matches identifier 5.
            List<ResultSymbolData> resultsWithSymbolsToCollect = resultInsideDimensions.FindAll(s =>
                                                                                               {
                                                                                                   if( s.symbolIdentifier < m_listOfDefaultPossibleSymbolsToCollect.Count )
                                                                                                   {
                                                                                                       return m_listOfDefaultPossibleSymbolsToCollect[s.symbolIdentifier].Equals( _currentSymbolToCollect );
                                                                                                   }
                                                                                                   else
                                                                                                   {
                                                                                                       return false;
                                                                                                   }
                                                                                               } );

            if( resultsWithSymbolsToCollect != null )
            {
                if( resultsWithSymbolsToCollect.Count == 0 )
                {
                    // Fallback when no identifier matched: compare item identifiers
                    // case-insensitively, so "wf_symbol_01" matches "WF_SYMBOL_01".
                    resultsWithSymbolsToCollect = resultInsideDimensions.FindAll(data=> data.itemIdentifier.ToLower().Equals(_currentSymbolToCollect.ToLower()) );
                }
            }
            
            // Runs even with no matches, so the result set gets progress data on every spin.
            AddSymbolRewardAndModifyProgress( resultSet, resultsWithSymbolsToCollect );
        }

        public void onGambleEnd(long gambleWin, long gambleBet)
        {
        }

        public void ModifyResultSetAfterCascade( ResultSet resultSet, List<ResultSymbolData> cascadedSymbols )
        {
            // Same two-step matching as after calculation, applied only to the cascaded symbols
            // passed in; the reward uses the bet kept from the last spin.
            var resultsWithSymbolsToCollect = cascadedSymbols.FindAll(s => {
                                                                     if( s.symbolIdentifier < m_listOfDefaultPossibleSymbolsToCollect.Count )
                                                                     {
                                                                         return m_listOfDefaultPossibleSymbolsToCollect[s.symbolIdentifier].Equals(_currentSymbolToCollect);
                                                                     }
                                                                     else
                                                                     {
                                                                         return false;
                                                                     }
                                                                 } );
            if (resultsWithSymbolsToCollect != null)
            {
                if (resultsWithSymbolsToCollect.Count == 0)
                {
                    resultsWithSymbolsToCollect =
                        cascadedSymbols.FindAll(s => s.itemIdentifier.ToLower().Equals(_currentSymbolToCollect.ToLower()));
                }
            }
            AddSymbolRewardAndModifyProgress(resultSet, resultsWithSymbolsToCollect);
        }

        private void AddSymbolRewardAndModifyProgress(ResultSet resultSet, List<ResultSymbolData> symbolsToCollect)
        {
            // One reward value per call, ceil(totalBetModifier × m_modifier). E.g. 0.1 × 25 = 2.5,
            // which rounds up to 3 per symbol.
            long addedReward = (long) Mathf.Ceil( _symbolSideBarOddsParser.totalBetModifier * m_modifier );

            foreach( var resultSymbolData in symbolsToCollect )
            {
                // Each matched symbol is tagged with the reward it added.
                resultSymbolData.AddSideExperienceData( new SymbolSideBarSideExperienceData( addedReward ) );
                _currentReward += addedReward;
                _numberOfCurrentlyCollectedSymbols += 1;
            }

            // Only the count is capped at the goal; the reward above is not capped, so symbols
            // found after the goal still add to it.
            _numberOfCurrentlyCollectedSymbols = Mathf.Clamp( _numberOfCurrentlyCollectedSymbols, 0, _goal );
            PlayerPreferencesWriter.SetString( NUMBER_OF_CURRENTLY_COLLECTED_SYMBOLS_STRING + m_machineTag, "" + _numberOfCurrentlyCollectedSymbols );
            PlayerPreferencesWriter.SetString( CURRENT_REWARD_STRING + m_machineTag, "" + _currentReward );

            string nextSymbolToCollect = _currentSymbolToCollect;
            // Exact comparison holds because count equal to goal gives exactly 1 after Clamp, e.g.
            // 100/100.
            if (GetProgress() == 1 )
            {
                // The new target is saved at once, but _currentSymbolToCollect keeps the old one
                // until Reset reads the saved key.
                nextSymbolToCollect = GetRandomSymbolToCollect( _currentSymbolToCollect );
                PlayerPreferencesWriter.SetString( CURRENT_SYMBOL_TO_COLLECT + m_machineTag,
                                                   nextSymbolToCollect );
            }

            // Reports the current target and the next one, and the current goal alongside the
            // parser goal as the next goal.
            resultSet.AddSideExperienceResultData( new SymbolSideBarSideExperienceResultData(
                                                                                             new SymbolSideExperienceData( _currentReward,
                                                                                                                           GetProgress(),
                                                                                                                           _numberOfCurrentlyCollectedSymbols,
                                                                                                                           _goal,
                                                                                                                           _symbolSideBarOddsParser.goal,
                                                                                                                           _currentSymbolToCollect,
                                                                                                                           nextSymbolToCollect)  ) );
        }

        public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins)
        {
            
        }

        private float GetProgress()
        {
            // Fraction of the goal collected, clamped to 0..1; e.g. 40 of 100 gives 0.4.
            return Mathf.Clamp( (float)_numberOfCurrentlyCollectedSymbols / (float)_goal, 0, 1 );
        }

        public bool canCompleteExperience()
        {
            if( GetProgress() == 1 )
            {
                return true;
            }

            return false;
        }

        public bool canCompleteExperienceInCascade()
        {
            return canCompleteExperience();
        }

        public long getReward()
        {
            // The next goal comes from the parser, which holds either configuration or
            // server-parsed values.
            _goal = _symbolSideBarOddsParser.goal;
            PlayerPreferencesWriter.SetString(CURRENT_GOAL + m_machineTag, "" + _goal);
            PlayerPreferencesWriter.SetString( NUMBER_OF_CURRENTLY_COLLECTED_SYMBOLS_STRING + m_machineTag, "0" );
            PlayerPreferencesWriter.SetString( CURRENT_REWARD_STRING + m_machineTag, "0" );
            // The accumulated reward is returned, while only the saved count and reward are
            // zeroed.
            return _currentReward;
        }

        public void Reset()
        {
            // Each getAndSetIfNull returns the saved value or saves the default, so a first run on
            // a machine picks and stores a random target. A failed TryParse leaves the field at 0.
            _currentSymbolToCollect =
                getAndSetIfNull( CURRENT_SYMBOL_TO_COLLECT + m_machineTag, GetRandomSymbolToCollect() );
            bool success1 = int.TryParse( getAndSetIfNull(CURRENT_GOAL + m_machineTag, "" + _symbolSideBarOddsParser.goal),
                                          out _goal );
            bool success2 = int.TryParse( getAndSetIfNull(NUMBER_OF_CURRENTLY_COLLECTED_SYMBOLS_STRING + m_machineTag, "0"),
                                          out _numberOfCurrentlyCollectedSymbols );
            bool success3 = long.TryParse( getAndSetIfNull(CURRENT_REWARD_STRING + m_machineTag, "0"), out _currentReward );

            // Keeps a saved count inside 0..goal, e.g. a saved 120 with a goal of 100 becomes 100.
            _numberOfCurrentlyCollectedSymbols = Mathf.Clamp( _numberOfCurrentlyCollectedSymbols, 0, _goal );
        }

        /// <summary>
        /// exclude keeps the next target different from the current one; Random.Range with ints
        /// excludes the upper bound, so every index is reachable.
        /// </summary>
        private string GetRandomSymbolToCollect( string exclude = "" )
        {
            
            string newSymbol;
            if (m_listOfPossibleSymbolsToCollect.Count == 0)
            {
                newSymbol = m_listOfDefaultPossibleSymbolsToCollect[Random.Range(0, m_listOfDefaultPossibleSymbolsToCollect.Count)];
                while( newSymbol.Equals( exclude ) )
                {
                    newSymbol = m_listOfDefaultPossibleSymbolsToCollect[Random.Range(0, m_listOfDefaultPossibleSymbolsToCollect.Count)];
                }    
            }
            else
            {
                newSymbol = m_listOfPossibleSymbolsToCollect[Random.Range(0, m_listOfPossibleSymbolsToCollect.Count)];

                // With a single candidate no retry happens, so that one symbol is returned even if
                // it equals exclude.
                if( m_listOfPossibleSymbolsToCollect.Count > 1 )
                {
                    while( newSymbol.Equals( exclude ) )
                    {
                        newSymbol = m_listOfPossibleSymbolsToCollect[Random.Range(0, m_listOfPossibleSymbolsToCollect.Count)];
                    }
                }
            }

            return newSymbol;
        }

        public bool shouldRewardScatter(ResultSet resultSet)
        {
            return false;
        }

        /// <summary>
        /// A missing key is written with the default, so later reads of that key return the same
        /// value.
        /// </summary>
        public string getAndSetIfNull(string key, string defaultVal)
        {
            if( PlayerPreferencesWriter.HasKey( key ) )
            {
                return PlayerPreferencesWriter.GetString( key );
            }

            PlayerPreferencesWriter.SetString( key, defaultVal );
            return defaultVal;
        }

        public void addSideExperienceInitialData(ResultSet resultSet)
        {
            // Nothing has changed yet, so the current goal and symbol fill both the current and
            // next slots.
            resultSet.AddSideExperienceResultData(new SymbolSideBarSideExperienceResultData(new SymbolSideExperienceData(_currentReward, GetProgress(), _numberOfCurrentlyCollectedSymbols, _goal, _goal, _currentSymbolToCollect, _currentSymbolToCollect)));
        }

        public void ModifyOddsData(List< OddsData> oddsData, bool inFreeSpin = false)
        {
            
        }

        public ISideExperienceOdds getSideExperinceOddsParser()
        {
            return _symbolSideBarOddsParser;
        }

        public void OnAddedFreeSpins(int freeSpins)
        {
        }

        public void OnAddFlyingSackToSpinResult( ISpinResult spinResult )
        {
        }

        public void OnAddBonusToSpinResult( ISpinResult spinResult )
        {
        }

        public void onSpinEnded( ISpinResult spinResult )
        {
        }
    }
}
