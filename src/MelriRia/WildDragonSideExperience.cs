/*
 * Runs a two-state dragon-wild feature. While in Buildup, each spin gets a chance before
 * calculation to switch to Completed, and on that switch eligible symbols are randomly turned into
 * ITEM_WILD_DRAGON wilds, with their original identity kept as side data. Completed lasts until
 * Reset, so canCompleteExperience stays true and no further replacement happens. After
 * calculation, while still in Buildup, a roll can attach a teaser record to a dragon already on
 * the board. WildDragonSideExperienceOdds supplies every probability, switches to the free-spin
 * pair during free spins, and can be refreshed from server JSON.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class WildDragonSideExperience : ISideExperience
    {
        /// <summary>
        /// Buildup is the waiting state; Completed is entered once the display roll succeeds and is
        /// left only through Reset.
        /// </summary>
        private enum State
        {
            Buildup,
            Completed
        };

        private MachineSettings m_Settings;

        private WildDragonSideExperienceOdds m_Odds;

        private long m_SpinCount;

        /// <summary>
        /// Only these item identifiers can be replaced by a dragon wild; the teaser also picks its
        /// displayed item from this list, so each entry must be an item of the machine's symbols.
        /// </summary>
        private List<string> m_WildDragonSymbols = new List<string>() {"ITEM_WILD", "ITEM_BAR", "ITEM_BAR_7", "ITEM_DOUBLE_BAR", "ITEM_DOUBLE_BAR_7", "ITEM_TRIPPLE_BAR", "ITEM_TRIPPLE_BAR_7", "ITEM_BELL"};

        private State m_State;

    	public WildDragonSideExperience(MachineSettings machineSettings)
    	{
            m_Settings = machineSettings;
            m_Odds = new WildDragonSideExperienceOdds(machineSettings);
            // Puts the state into Buildup so that a new instance can trigger the feature.
            Reset();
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
        }

        public int GetAdditionalFreeSpins()
        {
            return 0;
        }

        public void onGambleEnd(long gambleWin, long gambleBet)
        { 
        }

        public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpin = false)
        { 
        }

        public void onSpinEnded(ISpinResult spinResult)
        {
        }

        public void SetOddsData(List<OddsData> oddsData)
        { 
        
        }

        public ISideExperienceOdds getSideExperinceOddsParser()
        {
            return m_Odds;
        }

        public bool hasFollowUpSpin()
        {
            return false;
        }

        public bool canCompleteExperience()
        {
            // True from the spin that switched to Completed until Reset is called.
            return m_State == State.Completed;
        }

        public bool canCompleteExperienceInCascade()
        {
            return false;
        }

        public void Reset()
        {
            m_State = State.Buildup;
        }

        public long getReward()
        {
            // The feature changes symbols and adds no separate reward.
            return 0;
        }

         public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins)
         {
            m_SpinCount = spinCount;

            // Skips both the roll and the replacement on sticky-wild spins only when the odds
            // enable it; the spin count is stored before this check.
            if (m_Odds.DisableDuringStickyWilds && stickyWilds)
            {
                return;
            }
            float symbolReplaceOdds = m_Odds.SymbolReplaceOdds;
            float experienceDisplayOdds = m_Odds.ExperienceDisplayOdds;

            // Free spins swap in both probabilities together.
            if (inFreeSpins)
            {
                symbolReplaceOdds = m_Odds.FreeSpinSymbolReplaceOdds;
                experienceDisplayOdds = m_Odds.FreeSpinExperienceDisplayOdds;
            }

            switch (m_State)
            {
                case State.Buildup:
                    // Example: with display odds of 0.1, a roll of 0.07 switches to Completed,
                    // while a roll of 0.4 returns and leaves the board unchanged.
                    float rand = Random.Range(0f, 1f);
                    bool makeSpecialSymbols = rand < experienceDisplayOdds;

                    if (makeSpecialSymbols)
                    {
                        m_State = State.Completed;
                        // The true flag marks this as the spin that completed the experience; the
                        // after-calculation teaser adds false instead.
                        resultSet.AddSideExperienceResultData(new WildDragonSideExperienceResultData(true));
                    }
                    else
                    {
                        return;
                    }
                    break;
                case State.Completed:
                    // Once Completed, no further spins are changed until Reset.
                    return;
            }

            // Reached only on the spin that has just switched to Completed.
            ResultSymbolData[][] columns = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();

            int symbolCounter = 0;

            for (int i = 0; i < columns.Length; i++)
            {
                for (int k = 0; k < columns[i].Length; k++)
                {
                    if (m_WildDragonSymbols.Contains(columns[i][k].itemIdentifier))
                    {
                        // Each eligible cell is rolled separately, and because float Random.Range
                        // includes 1, odds of 1 replace every eligible cell. Example: with odds of
                        // 0.3, a roll of 0.5 keeps the cell and a roll of 0.2 replaces it.
                        if (Random.Range(0f, 1f) > symbolReplaceOdds)
                        {
                            continue;
                        }

                        string origItemIdentifier = columns[i][k].itemIdentifier;
                        int origSymbolIdentifier = columns[i][k].symbolIdentifier;

                        // Both the item and the numeric id are overwritten so that the win
                        // calculation that follows treats the cell as the new wild; the previous
                        // values go into side data.
                        columns[i][k].itemIdentifier = "ITEM_WILD_DRAGON";
                        columns[i][k].symbolIdentifier = 10;
                        symbolCounter++;

                        columns[i][k].AddSideExperienceData(new WildDragonSideExperienceSymbolData(origItemIdentifier, origSymbolIdentifier));
                    }
                }
            }

            // Reported only on the replacing spin, with the number of cells changed and the state,
            // which is Completed at this point.
            AnalyticsManager.instance.reportEventWithStandardParameters("WildDragon_ModifyResultSetBeforeCalculation", new Dictionary<string, string> { { "symbol_count", symbolCounter.ToString() }, { "experience_state", m_State.ToString() } });
         }

        public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet)
        {
            // Any sticky-wild spin skips the teaser, whatever DisableDuringStickyWilds is set to.
            if (stickyWilds)
            {
                return;
            }

            switch (m_State)
            {
                // Only Buildup can show a teaser; a spin that completed in the before step is
                // already in Completed here.
                case State.Buildup:
                    if (Random.Range(0f, 1f) < m_Odds.BuildupDisplayOdds)
                    {
                        // The before step writes ITEM_WILD_DRAGON only after switching to
                        // Completed, so any dragon found here in Buildup was not placed by this
                        // class on this spin.
                        ResultSymbolData[][] columns = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();
                        List<ResultSymbolData> wildDragons = new List<ResultSymbolData>();

                        for(int i = 0; i < columns.Length; i++)
                        {
                            for (int k = 0; k < columns[i].Length; k++)
                            {
                                if (columns[i][k].itemIdentifier == "ITEM_WILD_DRAGON")
                                {
                                    wildDragons.Add(columns[i][k]);
                                }
                            }
                        }

                        // With no dragon on the board, no teaser is shown even if the roll passed.
                        if (wildDragons.Count > 0)
                        {
                            // Integer Random.Range excludes its maximum, so both picks are valid
                            // indexes.
                            string itemToDisplay = m_WildDragonSymbols[Random.Range(0, m_WildDragonSymbols.Count)];
                            ResultSymbolData wildDragonSymbol = wildDragons[Random.Range(0, wildDragons.Count)]; 
                            // The chosen item has to exist in the height configuration for this
                            // lookup to give its numeric id.
                            int origSymbolIdentifier = (int)m_Settings.HEIGHT_CONFIGURATION.getSymbolDimensionByItemId(itemToDisplay).symbolIdentifier;
                            wildDragonSymbol.AddSideExperienceData(new WildDragonSideExperienceSymbolData(itemToDisplay, origSymbolIdentifier));
                            resultSet.AddSideExperienceResultData(new WildDragonSideExperienceResultData(false));

                           // Reports under the same event name as the before step, with a count of
                           // 1 and the state Buildup.
                           AnalyticsManager.instance.reportEventWithStandardParameters("WildDragon_ModifyResultSetBeforeCalculation", new Dictionary<string, string> { { "symbol_count", "1" }, { "experience_state", m_State.ToString() } });
                        }
                    }
                    break;
            }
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

        public void OnAddFlyingSackToSpinResult(ISpinResult spinResult)
        { 
        }

        public void OnAddBonusToSpinResult(ISpinResult spinResult)
        {
        }
    }

    /// <summary>
    /// Keeps three copies of each setting: defaults from the machine configuration, current values
    /// read by the experience, and debug mirrors of the current values.
    /// </summary>
    public class WildDragonSideExperienceOdds : ISideExperienceOdds, ISideExperienceOddsDebug
    {
        public bool defaultDisableDuringStickyWilds;
        public float defaultSymbolReplaceOdds;
        public float defaultFreeSpinSymbolReplaceOdds;
        public float defaultBuildupDisplayOdds;
        public float defaultExperienceDisplayOdds;
        public float defaultFreeSpinExperienceDisplayOdds;
        
        private bool mDisableDuringStickyWilds;
        private float mExperienceDisplayOdds;
        private float mFreeSpinExperienceDisplayOdds;
        private float mFreeSpinSymbolReplaceOdds;
        private float mBuildupDisplayOdds;
        private float mSymbolReplaceOdds;

        private bool mDisableDuringStickyWildsDebug;
        private float mFreeSpinSymbolReplaceOddsDebug;
        private float mSymbolReplaceOddsDebug;
        private float mBuildupDisplayOddsDebug;
        private float mExperienceDisplayOddsDebug;
        private float mFreeSpinExperienceDisplayOddsDebug;

        /// <summary>
        /// Defaults are read from machine settings and copied into the current values, and the
        /// debug mirrors are set from the same settings.
        /// </summary>
        public WildDragonSideExperienceOdds(MachineSettings machineSettings)
        {
            defaultDisableDuringStickyWilds = machineSettings.data.sideExperiencesConfiguration.wildDragonValues.DisableDuringStickyWilds;
            defaultFreeSpinSymbolReplaceOdds = machineSettings.data.sideExperiencesConfiguration.wildDragonValues.FreeSpinSymbolReplaceOdds;
            defaultSymbolReplaceOdds = machineSettings.data.sideExperiencesConfiguration.wildDragonValues.SymbolReplaceOdds;
            defaultBuildupDisplayOdds = machineSettings.data.sideExperiencesConfiguration.wildDragonValues.BuildupDisplayOdds;
            defaultExperienceDisplayOdds = machineSettings.data.sideExperiencesConfiguration.wildDragonValues.ExperienceDisplayOdds;
            defaultFreeSpinExperienceDisplayOdds = machineSettings.data.sideExperiencesConfiguration.wildDragonValues.FreeSpinExperienceDisplayOdds;
            setDefaultConfigValues();

            mDisableDuringStickyWildsDebug = machineSettings.data.sideExperiencesConfiguration.wildDragonValues.DisableDuringStickyWilds;
            mFreeSpinSymbolReplaceOddsDebug = machineSettings.data.sideExperiencesConfiguration.wildDragonValues.FreeSpinSymbolReplaceOdds; ;
            mSymbolReplaceOddsDebug = machineSettings.data.sideExperiencesConfiguration.wildDragonValues.SymbolReplaceOdds;
            mBuildupDisplayOddsDebug = machineSettings.data.sideExperiencesConfiguration.wildDragonValues.BuildupDisplayOdds;
            mExperienceDisplayOddsDebug = machineSettings.data.sideExperiencesConfiguration.wildDragonValues.ExperienceDisplayOdds;
            mFreeSpinExperienceDisplayOddsDebug = machineSettings.data.sideExperiencesConfiguration.wildDragonValues.FreeSpinExperienceDisplayOdds;
        }

        public bool DisableDuringStickyWilds
        {
            get { return mDisableDuringStickyWilds; }
            private set { mDisableDuringStickyWilds = value; }
        }

        public float FreeSpinSymbolReplaceOdds
        {
            get { return mFreeSpinSymbolReplaceOdds; }
            private set { mFreeSpinSymbolReplaceOdds = value; }
        }

        public float SymbolReplaceOdds
        {
            get { return mSymbolReplaceOdds; }
            private set { mSymbolReplaceOdds = value; }
        }

        public float BuildupDisplayOdds
        {
            get { return mBuildupDisplayOdds; }
            private set { mBuildupDisplayOdds = value; }
        }

        
        public float ExperienceDisplayOdds
        {
            get { return mExperienceDisplayOdds; }
            private set { mExperienceDisplayOdds = value; }
        }

        public float FreeSpinExperienceDisplayOdds
        {
            get { return mFreeSpinExperienceDisplayOdds; }
            private set { mFreeSpinExperienceDisplayOdds = value; }
        }

        /// <summary>
        /// Restores every current value from its default and then re-syncs the debug mirrors.
        /// </summary>
        private void setDefaultConfigValues()
        {
            DisableDuringStickyWilds = defaultDisableDuringStickyWilds;
            FreeSpinSymbolReplaceOdds = defaultFreeSpinSymbolReplaceOdds;
            SymbolReplaceOdds = defaultSymbolReplaceOdds;
            BuildupDisplayOdds = defaultBuildupDisplayOdds;
            ExperienceDisplayOdds = defaultExperienceDisplayOdds;
            FreeSpinExperienceDisplayOdds = defaultFreeSpinExperienceDisplayOdds;


            mDisableDuringStickyWildsDebug = DisableDuringStickyWilds;
            mExperienceDisplayOddsDebug = ExperienceDisplayOdds;
            mFreeSpinExperienceDisplayOddsDebug = FreeSpinExperienceDisplayOdds;
            mFreeSpinSymbolReplaceOddsDebug = FreeSpinSymbolReplaceOdds;
            mBuildupDisplayOddsDebug = BuildupDisplayOdds;
            mSymbolReplaceOddsDebug = SymbolReplaceOdds;
        }

        /// <summary>
        /// Acts only when uniqueName matches; a missing or different name changes nothing and logs
        /// nothing, although the debug mirrors are still re-synced. DisableDuringStickyWilds is
        /// never read from JSON and keeps its default. Each numeric field is assigned as it is
        /// found, but if any one is missing, every value falls back to its default afterwards.
        /// </summary>
        public void Parse(JSONObject jsonObject)
        {
            bool isParsedCorrectly = true;

            if (jsonObject.hasFieldOfType("uniqueName", JSONObject.Type.STRING))
            {
                if (string.Equals(jsonObject.GetField("uniqueName").str, getOddsUniqueName()))
                {
                    if (jsonObject.hasFieldOfType("SymbolReplaceOdds", JSONObject.Type.NUMBER))
                    {
                        // Values are taken as given, with no clamping to the [0, 1] range that the
                        // experience's rolls use.
                        SymbolReplaceOdds = jsonObject.GetField("SymbolReplaceOdds").f;
                    }
                    else
                    { 
                        isParsedCorrectly = false;
                    }

                    if (jsonObject.hasFieldOfType("FreeSpinSymbolReplaceOdds", JSONObject.Type.NUMBER))
                    {
                        FreeSpinSymbolReplaceOdds = jsonObject.GetField("FreeSpinSymbolReplaceOdds").f;
                    }
                    else
                    {
                        isParsedCorrectly = false;
                    }                    

                    if (jsonObject.hasFieldOfType("BuildupDisplayOdds", JSONObject.Type.NUMBER))
                    {
                        BuildupDisplayOdds = jsonObject.GetField("BuildupDisplayOdds").f;
                    }
                    else
                    {
                        isParsedCorrectly = false;
                    }                    
                    
                    if (jsonObject.hasFieldOfType("ExperienceDisplayOdds", JSONObject.Type.NUMBER))
                    {
                        ExperienceDisplayOdds = jsonObject.GetField("ExperienceDisplayOdds").f;
                    }
                    else
                    {
                        isParsedCorrectly = false;
                    }                    
                    
                    if (jsonObject.hasFieldOfType("FreeSpinExperienceDisplayOdds", JSONObject.Type.NUMBER))
                    {
                        FreeSpinExperienceDisplayOdds = jsonObject.GetField("FreeSpinExperienceDisplayOdds").f;
                    }
                    else
                    {
                        isParsedCorrectly = false;
                    }
                }
            }

            //default odds
            if (!isParsedCorrectly)
            {
                LogManager.sharedManager.LogError("Schema has changed or server json is buggy - setting those odds from app.");
                setDefaultConfigValues();
            }

            //odds for debug
            mDisableDuringStickyWildsDebug = DisableDuringStickyWilds;
            mExperienceDisplayOddsDebug = ExperienceDisplayOdds;
            mFreeSpinExperienceDisplayOddsDebug = FreeSpinExperienceDisplayOdds;
            mBuildupDisplayOddsDebug = BuildupDisplayOdds;
            mSymbolReplaceOddsDebug = SymbolReplaceOdds;
            mFreeSpinSymbolReplaceOddsDebug = FreeSpinSymbolReplaceOdds;
        }

        public string getOddsUniqueName()
        {
            return SideExperienceDataType.WILD_DRAGON_EXPERIENCE.ToString();
        }

        public SideExperienceDataType getDataType()
        {
            return SideExperienceDataType.WILD_DRAGON_EXPERIENCE;
        }

        public string getOddsIdentifier()
        {
            return null;
        }
    }

    /// <summary>
    /// Marks a dragon event in the result set: true on the spin that completed the experience,
    /// false for a teaser.
    /// </summary>
    public class WildDragonSideExperienceResultData : ISideExperienceResultData
    {
        private bool m_ExperienceCompleted;

        public WildDragonSideExperienceResultData(bool experienceCompleted)
        {
            ExperienceCompleted = experienceCompleted;
        }

        public bool ExperienceCompleted
        {
            get { return m_ExperienceCompleted; }
            private set { m_ExperienceCompleted = value; }
        }

        public SideExperienceDataType type
        {
            get
            {
                return SideExperienceDataType.WILD_DRAGON_EXPERIENCE;
            }
        }
    }
    /// <summary>
    /// Carries only the dragon type tag and no other data.
    /// </summary>
    public class WildDragonSideExperienceSpinData : ISideExperienceSymbolData
    {
        public WildDragonSideExperienceSpinData()
        {            
        }

        public SideExperienceDataType type
        {
            get
            {
                return SideExperienceDataType.WILD_DRAGON_EXPERIENCE;
            }
        }
    }

    /// <summary>
    /// For a replaced cell, holds its original item and numeric id; for a teaser, holds the item to
    /// display and its looked-up id. The symbol field is not set here.
    /// </summary>
    public class WildDragonSideExperienceSymbolData : ISideExperienceSymbolData
    {
        public string origItemIdentifier;
        public int origSymbolIdentifier;
        public Symbol symbol;

        public WildDragonSideExperienceSymbolData(string origItemIdentifier, int origSymbolIdentifier)
        {
            this.origItemIdentifier = origItemIdentifier;
            this.origSymbolIdentifier = origSymbolIdentifier;
        }

        public SideExperienceDataType type
        {
            get
            {
                return SideExperienceDataType.WILD_DRAGON_EXPERIENCE;
            }
        }
    }
}
