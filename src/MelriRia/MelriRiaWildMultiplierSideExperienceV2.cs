/*
 * Adds win multipliers to wild symbols after a spin's result is calculated.
 * ModifyResultSetBeforeCalculation records the free-spin flag and ModifyResultSetAfterCalculation
 * reads it, so the two must run in that order each spin. After calculation, each symbol with id 10
 * gets a multiplier drawn from WildMultiplierSideExperienceOdds. The draw is either shared by all
 * wilds or made once per wild, and the product of the multipliers scales the win, with the extra
 * amount kept as the reward. Per-wild values are attached to each symbol and the totals to the
 * result set, and Reset clears the reward between spins.
 */
using System.Collections.Generic;

namespace MelriRia
{
    public class WildMultiplierSideExperience : ISideExperience
    {
        private long m_SpinCount;
        private bool m_StickyWilds;
        /// <summary>
        /// Holds the flag from the latest before-calculation call and is read by the
        /// after-calculation step.
        /// </summary>
        private bool m_InFreeSpins;
        /// <summary>
        /// Extra win from the last calculation (multiplied win minus base win); any value above
        /// zero makes canCompleteExperience and big-win recalculation return true.
        /// </summary>
        private long m_Reward;
        /// <summary>
        /// The true initializer is overwritten by the constructor with the configured value.
        /// </summary>
        private bool m_OnlyInScatter = true;
        /// <summary>
        /// When true, one multiplier is drawn per spin and given to every wild; otherwise each wild
        /// draws its own.
        /// </summary>
        private bool m_SharedMultiplier;

        private WildMultiplierSideExperienceOdds m_Odds;

        public WildMultiplierSideExperience(MachineSettings settings)
        {
            m_OnlyInScatter = settings.data.sideExperiencesConfiguration.wildMultiplierSideExperienceConfiguration.onlyInScatter;
            m_SharedMultiplier = settings.data.sideExperiencesConfiguration.wildMultiplierSideExperienceConfiguration.sharedMultiplier;
            m_Odds = new WildMultiplierSideExperienceOdds(settings.data.sideExperiencesConfiguration.wildMultiplierSideExperienceConfiguration.multiplierValues);
        }

        public bool shouldRewardScatter(ResultSet resultSet)
        {
            return false;
        }

        public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
        {
            return m_Reward > 0;
        }

        public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins)
        {
            m_InFreeSpins = inFreeSpins;
        }

        public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet)
        {
            // Outside free spins with onlyInScatter set, nothing is added and m_Reward keeps its
            // previous value, which is zero after Reset.
            if (m_OnlyInScatter && !m_InFreeSpins)
            {
                return;
            }

            // Product of the multipliers of all matched wilds; it stays 1 when no wild is present,
            // which makes the reward 0.
            long finalMultiplier = 1;

            List<ResultSymbolData> symbolsList = resultSet.actualSymbolsArray.getResultSymbolsList();

            // Stays 0 in per-wild mode, and that 0 is what goes into the result data.
            long sharedSpecialMultiplier = 0;
            if (m_SharedMultiplier)
            {
                sharedSpecialMultiplier = processSpecialMultiplierCalculation();
            }

            // Symbols are matched by this numeric id; WildDragonSideExperience writes the same id
            // 10 onto the cells it replaces.
            int wildId = 10;
    		foreach (ResultSymbolData resultSymbolData in symbolsList)
    		{
    			if (resultSymbolData.symbolIdentifier == wildId)
    			{
                    long specialMultiplier = sharedSpecialMultiplier;
                    if (!m_SharedMultiplier)
                    {
                         specialMultiplier = processSpecialMultiplierCalculation();
                    }

                    // Example: two wilds drawing 2 and 3 give 6, and a shared draw of 2 across
                    // three wilds gives 2×2×2 = 8.
                    finalMultiplier *= specialMultiplier;

                    WildMultiplierSideExperienceSymbolData wildMultiplierSideExperienceSymbolData = new WildMultiplierSideExperienceSymbolData();
                    wildMultiplierSideExperienceSymbolData.origItemIdentifier = resultSymbolData.itemIdentifier;
                    wildMultiplierSideExperienceSymbolData.origSymbolIdentifier = resultSymbolData.symbolIdentifier;
                    wildMultiplierSideExperienceSymbolData.multiplier = specialMultiplier;

                    resultSymbolData.AddSideExperienceData(wildMultiplierSideExperienceSymbolData);
    			}
    		}


            // Example: a finalMultiplier of 6 and a winAmount of 100 give 600 − 100 = 500 added on
            // top of the base win.
            m_Reward = (finalMultiplier * winAmount) - winAmount;

            WildMultiplierSideExperienceResultData wildMultiplierSideExperienceResultData = new WildMultiplierSideExperienceResultData(sharedSpecialMultiplier, m_Reward);
            resultSet.AddSideExperienceResultData(wildMultiplierSideExperienceResultData);
        }

        public bool hasFollowUpSpin()
        {
            return false;
        }

        /// <summary>
        /// Weighted pick: sums the current weights, draws an integer in [0, total) and walks the
        /// cumulative bands. Example: weights 5, 3, 2 give a total of 10, so draws 0–4 return the
        /// first value, 5–7 the second and 8–9 the third.
        /// </summary>
        private long processSpecialMultiplierCalculation()
        {
            WeightedValue[] specialWeightedValue = m_Odds.m_WildMultiplierWeights;
            int alltWeights = 0;

            for (int i = 0; i < specialWeightedValue.Length; ++i)
            {
                alltWeights += specialWeightedValue[i].weight;
            }

            int rand = UnityEngine.Random.Range(0, alltWeights);
            int randomCount = 0;

            for (int i = 0; i < specialWeightedValue.Length; ++i)
            {
                randomCount += specialWeightedValue[i].weight;

                if (rand < randomCount)
                {
                    return specialWeightedValue[i].value;
                }
            }

            // Reached only when no band holds the draw, as when every weight is 0 and the draw is
            // 0, and then the first entry's value is returned.
            return specialWeightedValue[0].value;            
        }

        public long getReward()
        {
            return m_Reward;
        }

        public bool canCompleteExperience()
        {
            return m_Reward > 0; 
        }

        public void Reset()
        {
            m_Reward = 0;
        }

        public bool canCompleteExperienceInCascade()
        {
            return false;
        }

        public void OnAddBonusToSpinResult(ISpinResult spinResult)
        { 
        }

        public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
        {
        }

        public int GetAdditionalFreeSpins()
        {
            return 0;
        }

        public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
        {
        }

        public ISideExperienceOdds getSideExperinceOddsParser()
        {
            return m_Odds;
        }

        public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpin = false)
        { 
        }

        public void SetOddsData(List<OddsData> oddsData)
        { 
        }

        public void onSpinEnded(ISpinResult spinResult)
        { 
        }

        public void addSideExperienceInitialData(ResultSet resultSet)
        { 
        }

        public void onGambleEnd(long gambleWin, long gambleBet)
        { 
        }

        public void OnAddedFreeSpins(int freeSpins)
        { 
        }

        public void OnAddFlyingSackToSpinResult(ISpinResult spinResult)
        { 
        }
    }

    /// <summary>
    /// Holds the configured weighted multiplier table plus a working copy that server odds may
    /// overwrite; the draw reads the working copy.
    /// </summary>
    public class WildMultiplierSideExperienceOdds : ISideExperienceOdds
    {
        /// <summary>
        /// Configured table, left unchanged here and used as the source when the working copy is
        /// reset.
        /// </summary>
        private WeightedValue[] m_Weights;
        private WeightedValue[] m_CurrentWeights;

        public WildMultiplierSideExperienceOdds(WeightedValue[] m_WildMultiplierWeights)
        {
            this.m_Weights = m_WildMultiplierWeights;
            setDefaultConfigValues();
        }

        public WeightedValue[] m_WildMultiplierWeights
        {
            get { return m_CurrentWeights; }
            private set { m_CurrentWeights = value; }
        }

        /// <summary>
        /// Updates only the weights, by position, and only when uniqueName matches. Entries past
        /// the table length are skipped, and positions with no entry keep their current weight. A
        /// wrong or absent uniqueName changes nothing and logs nothing, while a matching name
        /// without an array restores the configured table.
        /// </summary>
        public void Parse(JSONObject jsonObject)
        {
            bool isParsedCorrectly = true;

            if (jsonObject.hasFieldOfType("uniqueName", JSONObject.Type.STRING))
            {
                if (string.Equals(jsonObject.GetField("uniqueName").str, getOddsUniqueName()))
                {
                    if (jsonObject.hasFieldOfType("multiplierWeights", JSONObject.Type.ARRAY))
                    {
                        List<JSONObject> multiplierValues = jsonObject.GetField("multiplierWeights").list;

                        for (int i = 0; i < multiplierValues.Count; ++i)
                        {
                            if (i < m_WildMultiplierWeights.Length)
                            {
                                JSONObject parsedWeight = multiplierValues[i];
                                // The JSON number is truncated to an int.
                                m_WildMultiplierWeights[i].weight = (int)parsedWeight.n;
                            }
                        }
                    }
                    else
                    {
                        isParsedCorrectly = false;
                    }
                }
            }

            if (!isParsedCorrectly)
            {
                LogManager.sharedManager.LogError("Wild Multiplier Expirience: schema has changed or server json is buggy - setting odds values from app.");
                setDefaultConfigValues();
            }
        }

        /// <summary>
        /// Builds a new array of new WeightedValue entries so that later Parse writes never alter
        /// m_Weights.
        /// </summary>
        private void setDefaultConfigValues()
        {
            WeightedValue[] m_Copy = new WeightedValue[m_Weights.Length];

            for (int i = 0; i < m_Copy.Length; ++i)
            {
                WeightedValue newValue = new WeightedValue();
                newValue.value = m_Weights[i].value;
                newValue.weight = m_Weights[i].weight;

                m_Copy[i] = newValue;
            }

            m_WildMultiplierWeights = m_Copy;
        }

        public string getOddsUniqueName()
        {
            return SideExperienceDataType.WILD_MULTIPLIER_EXPERIENCE.ToString();
        }

        public SideExperienceDataType getDataType()
        {
            return SideExperienceDataType.WILD_MULTIPLIER_EXPERIENCE;
        }

        public string getOddsIdentifier()
        {
            return null;
        }

    }

    /// <summary>
    /// Per-spin summary holding the shared multiplier (0 in per-wild mode) and the added win
    /// amount.
    /// </summary>
    public class WildMultiplierSideExperienceResultData : ISideExperienceResultData
    {
        public long addedWinAmount;
        public long sharedMultiplier;

        private bool m_ExperienceCompleted;

        public WildMultiplierSideExperienceResultData(long sharedMultiplier, long addedWinAmount)
        {
            this.addedWinAmount = addedWinAmount;
            this.sharedMultiplier = sharedMultiplier;
        }

        /// <summary>
        /// The setter is private and is not called in this class, so this reads false.
        /// </summary>
        public bool ExperienceCompleted
        {
            get { return m_ExperienceCompleted; }
            private set { m_ExperienceCompleted = value; }
        }

        public SideExperienceDataType type
        {
            get
            {
                return SideExperienceDataType.WILD_MULTIPLIER_EXPERIENCE;
            }
        }
    }





    /// <summary>
    /// Attached to each wild to record its original identifiers and its drawn multiplier; symbol
    /// and reelObject are not set here.
    /// </summary>
    public class WildMultiplierSideExperienceSymbolData : ISideExperienceSymbolData
    {
        public string origItemIdentifier;
        public int origSymbolIdentifier;
        public Symbol symbol;
        public Reel reelObject;
        public long multiplier;

        public WildMultiplierSideExperienceSymbolData()
        {
        }

        public SideExperienceDataType type
        {
            get
            {
                return SideExperienceDataType.WILD_MULTIPLIER_EXPERIENCE;
            }
        }
    }
}
