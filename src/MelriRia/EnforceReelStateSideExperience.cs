/// The code for the Enforce Reel State side experience which enforces reel states on particular reels
/// 
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MelriRia
{
    /// <summary>
    /// Forces configured symbols onto chosen reels once a cooldown has passed and a random roll
    /// succeeds. ModifyResultSetBeforeCalculation drives everything: a triggering call sets
    /// m_ExperienceRunning and switches on the enforced odds ID in the shared
    /// EnforeReelSideExperienceOdds object. The next call switches that ID off again and overwrites
    /// the configured reels' symbols. getSideExperinceOddsParser hands out that same odds object,
    /// so readers see the ID only between those two calls, and the other interface members return
    /// fixed values or do nothing.
    /// </summary>
    public class EnforceReelStateSideExperience : ISideExperience
    {      
        EnforceReelStateConfiguration m_EnforceReelStateConfiguration;
        MachineSettings                 m_MachineSettings;
        
        /// <summary>
        /// Counts spins toward spinsCooldown; it only climbs while below the cooldown and resets to
        /// zero when the experience triggers.
        /// </summary>
        int                                 m_SpinCounter               = 0;
        /// <summary>
        /// Set on the first trigger and never cleared in this class, so every later call that
        /// applies the overwrite also returns before the cooldown and the roll.
        /// </summary>
        bool                                m_TheExperienceTriggered    = false;
        /// <summary>
        /// True from a triggering call until the next call, which consumes it by writing the
        /// enforced reel symbols.
        /// </summary>
        bool                                m_ExperienceRunning         = false;
        
        /// <summary>
        /// Shared with callers through getSideExperinceOddsParser; its ID is set once in the
        /// constructor and its flag is toggled per trigger.
        /// </summary>
        EnforeReelSideExperienceOdds enforeReelSideExperienceOdds = new EnforeReelSideExperienceOdds();
        
        public EnforceReelStateSideExperience(MachineSettings settings)
        {
            m_MachineSettings = settings;
            m_EnforceReelStateConfiguration = settings.data.sideExperiencesConfiguration.enforceReelStateConfiguration;

            enforeReelSideExperienceOdds.enforeOddsID = m_EnforceReelStateConfiguration.enforcedOddsID;
        }

        public bool canCompleteExperience()
        {
            return false;
        }

        public bool canCompleteExperienceInCascade()
        {
            return false;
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

        private bool hasEnoughSpinsSinceLastExperience()
        {
            // With spinsCooldown 3, the counter goes 0, 1, 2 on three blocked spins and then
            // reaches 3, so the fourth call goes on to the roll; from then on every call rolls
            // until one succeeds.
            if(m_SpinCounter < m_EnforceReelStateConfiguration.spinsCooldown)
                return false;
            
            return true;
        }

        public void ModifyResultSetBeforeCalculation (ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins)
        {
            if (m_ExperienceRunning)
            {
                enforeReelSideExperienceOdds.useEnforeOdds = false;
                m_ExperienceRunning = false;
                // Indexed as [reel][row]; each configured reel's index picks a column, and
                // reel.symbols must hold at least one entry per row of it.
                ResultSymbolData[][] symbols = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();
                foreach(EnforceReelStateConfiguration.EnforceReelStateReelConfiguration reel in m_EnforceReelStateConfiguration.reelsConfig)
                {
                    for(int i = 0; i < symbols[reel.index].Length; i++)
                    {
                        ResultSymbolData symbolData = symbols[reel.index][i];

                        // Symbols in the excluded list keep their identifiers, so the enforced
                        // pattern can have gaps where they landed.
                        if (m_EnforceReelStateConfiguration.excludedSymbols.Contains(symbolData.itemIdentifier))
                            continue;

                        symbolData.itemIdentifier = reel.symbols[i];
                        // The numeric identifier comes from heightConfiguration.addedSymbols, so
                        // every configured item identifier needs a matching entry there.
                        symbolData.symbolIdentifier = (int)m_MachineSettings.data.heightConfiguration.addedSymbols.Find((match) => match.itemIdentifier == reel.symbols[i]).symbolIdentifier;
                    }
                }
                
                if (m_TheExperienceTriggered)
                    return;
                
            }
            if(!hasEnoughSpinsSinceLastExperience())
            {
                m_SpinCounter++;
                return;
            }
            
            // Float Random.Range can return both ends, so the roll passes when it is at or below
            // odds: with odds 0.25, a roll of 0.2 triggers and 0.3 does not.
            if(UnityEngine.Random.Range(0.0f, 1.0f) > m_EnforceReelStateConfiguration.odds) 
            {
                return;
            }
             
            m_SpinCounter               = 0;
            m_ExperienceRunning         = true;
            m_TheExperienceTriggered    = true;
            // The enforced odds ID is live from here, but the reel overwrite waits for the next
            // call to this method.
            enforeReelSideExperienceOdds.useEnforeOdds            = true;
        }

        public void ModifyWinningSymbolsCombinationWinsAfterCalculation (List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
        {
        }

        public void ModifyResultSetAfterCalculation (ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet)
        {
        }

        public bool ShouldRecalculateBigWinsAfterCalculation (ResultSet resultSet)
        {
            return false;
        }

        public bool hasFollowUpSpin()
        {
            return false;
        }

        public void ModifyResultSetAfterCascade (ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
        {
        }

        public bool shouldRewardScatter (ResultSet resultSet)
        {
            return false;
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

        public int GetAdditionalFreeSpins ()
        {
            return 0;
        }

        public void onGambleEnd (long gambleWin, long gambleBet)
        {
        }

        public ISideExperienceOdds getSideExperinceOddsParser ()
        {
            return enforeReelSideExperienceOdds;
        }
    }
    
    
        /// <summary>
        /// Carries the enforced odds ID for the experience; Parse does nothing, so its only state
        /// is the two public fields set by EnforceReelStateSideExperience.
        /// </summary>
        public class EnforeReelSideExperienceOdds : ISideExperienceOdds
    {
        public bool     useEnforeOdds       = false;
        public string   enforeOddsID        = string.Empty;
        
        public void Parse (JSONObject jsonObject)
        {
        }
		
		public string getOddsUniqueName ()
		{
			return string.Empty;
		}
		
		public SideExperienceDataType getDataType ()
		{
			return SideExperienceDataType.ENFORCED_ODDS_DATA;
		}
        
        public string getOddsIdentifier()
        {
            // Returns null while the flag is off and also when the ID is empty, so a blank
            // enforcedOddsID never surfaces.
            if (useEnforeOdds && !string.IsNullOrEmpty(enforeOddsID))
            {
                return enforeOddsID;
            }
 
            return null; 
        }
    }
}
