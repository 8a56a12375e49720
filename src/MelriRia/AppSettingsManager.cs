/*
 * Holds tuning values for hourly bonuses, level-up scoring and rewards, and bet lists as a lazily
 * created singleton, plus a small per-bundle notifier for asset bundle downloads. Instance creates
 * the manager on first access and fills every value from fixed defaults and GameConfig before
 * returning it. getModifiersFromServer then sends a request built by Reporter and, on a successful
 * reply, overwrites only the values the reply carries. A failed request, a false or missing
 * success flag, or a parsing exception resets all values to the defaults.
 * AssetBundleDownloadProcess keeps a bundle name and distinct holder keys, and forwards progress
 * and completion to subscribed handlers.
 */
using System;
using System.Collections.Generic;

namespace MelriRia
{
    public class AppSettingsManager
    {
        /// <summary>
        /// When false, getModifiersFromServer returns at once without sending a request, so every
        /// value stays as it is. It is public and nothing in this class sets it.
        /// </summary>
        public bool ShouldUpdate = true;

        /// <summary>
        /// These key strings equal the literals that onModifiersReceived compares against. The
        /// handler does not read these constants, so changing a key here needs the same change
        /// there.
        /// </summary>
        public const string HOURLY_BONUS_BASE_AMOUNT_VALUE = "hourly_bonus_base_amount_value";

        public const string HOURLY_BONUS_LEVEL_RISE = "hourly_bonus_level_rise";

        public const string HOURLY_BONUS_COLLECT_INTERVAL = "hourly_bonus_collect_interval";

        public const string HOURLY_COIN_STORE_BONUS_BASE_AMOUNT_VALUE = "hourly_coin_store_bonus_base_amount_value";

        public const string HOURLY_COIN_STORE_BONUS_LEVEL_RISE = "hourly_coin_store_bonus_level_rise";

        public const string HOURLY_COIN_STORE_BONUS_COLLECT_INTERVAL = "hourly_coin_store_bonus_collect_interval";

        public const string LEVEL_UP_BASE_NEEDED_SCORE_FACTOR = "level_up_base_needed_score_factor";

        public const string LEVEL_UP_NEEDED_SCORE_POW = "level_up_needed_score_pow";

        public const string LEVEL_UP_BASE_REWARD = "level_up_base_reward";

        public const string LEVEL_UP_REWARD_RISE = "level_up_reward_rise";

        public const string LEVEL_UP_REWARD_DIVIDER = "level_up_reward_divider";

        public const string MULTIPLIER_OF_BASE_SCORE_FACTOR_FOR_LEVELING = "multiplier_of_base_score_factor_for_leveling";

        /// <summary>
        /// Holds the JSON field name of the bet unlock array, which differs from the constant's own
        /// name. It matches the literal that onModifiersReceived reads.
        /// </summary>
        public const string COMPLETE_BET_UNLOCK_SORTED_DICTIONARY = "completeBetUnlockDictionary";

        public const string COMPLETE_PREMIUM_BET_LIST = "completePremiumBetList";

        public const string APP_MODIFIERS_INFO = "appModifiersInfo";

        private int hourlyBonusBaseAmountValue;

        private int hourlyCoinStoreBaseAmountValue;

        private int hourlyBonusLevelRise;

        private int hourlyCoinStoreLevelRise;

        /// <summary>
        /// Intervals are kept as float so a fractional server value survives. The int settings lose
        /// their fraction through the casts in onModifiersReceived.
        /// </summary>
        private float hourlyBonusCollectInterval;

        private float hourlyCoinStoreBonusCollectInterval;

        private int levelUpBaseNeededScoreFactor;

        private int levelUpNeededScorePow;

        private int levelUpBaseReward;

        private int levelUpRewardRise;

        private int levelUpRewardDivider;

        private int multiplierOfBaseScoreFactorForLeveling;

        private List<int> completePremiumBetList;

        /// <summary>
        /// Each pair is (level, value) in the order given. The defaults are ascending by level, but
        /// nothing here sorts a server-supplied list, so its order is whatever the reply had.
        /// </summary>
        private List<KeyValuePair<int, int>> completeBetUnlockSortedDictionary;

        /// <summary>
        /// Created on the first read of Instance. The constructor is private, so Instance is the
        /// only way to get an object.
        /// </summary>
        private static AppSettingsManager instance = null;

        private IPlayer player = null;

        /// <summary>
        /// Set once by initialize and never cleared, so defaults are loaded by Instance only the
        /// first time. Later resets call setDefaultValues directly.
        /// </summary>
        private bool isInitialized = false;

        private AppSettingsManager()
        {
            
        }

        /// <summary>
        /// All setters here are private, so only setDefaultValues and the server reply handler
        /// change the values.
        /// </summary>
        public int HourlyBonusBaseAmountValue
        {
            get
            {
                return hourlyBonusBaseAmountValue;
            }
            private set
            {
                hourlyBonusBaseAmountValue = value;
            }
        }

        public int HourlyCoinStoreBaseAmountValue
        {
            get
            {
                return hourlyCoinStoreBaseAmountValue;
            }
            private set
            {
                hourlyCoinStoreBaseAmountValue = value;
            }
        }

        public int HourlyBonusLevelRise
        {
            get
            {
                return hourlyBonusLevelRise;
            }
            private set
            {
                hourlyBonusLevelRise = value;
            }
        }

        public int HourlyCoinStoreLevelRise
        {
            get
            {
                return hourlyCoinStoreLevelRise;
            }
            private set
            {
                hourlyCoinStoreLevelRise = value;
            }
        }

        public float HourlyBonusCollectInterval
        {
            get
            {
                return hourlyBonusCollectInterval;
            }
            private set
            {
                hourlyBonusCollectInterval = value;
            }
        }

        public float HourlyCoinStoreBonusCollectInterval
        {
            get
            {
                return hourlyCoinStoreBonusCollectInterval;
            }
            private set
            {
                hourlyCoinStoreBonusCollectInterval = value;
            }
        }

        public int LevelUpBaseNeededScoreFactor
        {
            get
            {
                return levelUpBaseNeededScoreFactor;
            }
            private set
            {
                levelUpBaseNeededScoreFactor = value;
            }
        }

        public int LevelUpNeededScorePow
        {
            get
            {
                return levelUpNeededScorePow;
            }
            private set
            {
                levelUpNeededScorePow = value;
            }
        }

        public int LevelUpBaseReward
        {
            get
            {
                return levelUpBaseReward;
            }
            private set
            {
                levelUpBaseReward = value;
            }
        }

        public int LevelUpRewardRise
        {
            get
            {
                return levelUpRewardRise;
            }
            private set
            {
                levelUpRewardRise = value;
            }
        }

        public int LevelUpRewardDivider
        {
            get
            {
                return levelUpRewardDivider;
            }
            private set
            {
                levelUpRewardDivider = value;
            }
        }

        public int MultiplierOfBaseScoreFactorForLeveling
        {
            get
            {
                return multiplierOfBaseScoreFactorForLeveling;
            }
            private set
            {
                multiplierOfBaseScoreFactorForLeveling = value;
            }
        }

        /// <summary>
        /// Returns the stored list itself, so a caller that changes it changes the setting for
        /// every other reader until the list is next replaced.
        /// </summary>
        public List<int> CompletePremiumBetList
        {
            get
            {
                return completePremiumBetList;
            }
            private set
            {
                completePremiumBetList = value;
            }
        }

        /// <summary>
        /// Returns the stored list itself, not a copy. Pairs are (level, value), as both the
        /// defaults and the reply parser build them.
        /// </summary>
        public List<KeyValuePair<int, int>> CompleteBetUnlockSortedDictionary
        {
            get
            {
                return completeBetUnlockSortedDictionary;
            }
            private set
            {
                completeBetUnlockSortedDictionary = value;
            }
        }

        public static AppSettingsManager Instance
        {
            get
            {
                // The first read builds the object and later reads return the same one.
                if (instance == null)
                {
                    instance = new AppSettingsManager();
                }
                // Runs on every read but does work only while isInitialized is false, so a
                // returned object always has its defaults loaded.
                instance.ensureInitialized();
                return instance;
            }
        }

        private void ensureInitialized()
        {
            if (!isInitialized)
            {
                initialize();
            }
        }

        private void initialize()
        {
            // Defaults load before the flag is set. If setDefaultValues throws, for example when
            // GameConfig.data is null, isInitialized stays false and the next Instance read tries
            // again.
            setDefaultValues();
            isInitialized = true;
        }

        /// <summary>
        /// Resets every setting, not only missing ones, so calling it from the failure paths
        /// discards values that an earlier server reply applied. Config intervals at or below zero
        /// fall back to fixed numbers: a collectHoursDuration of 0 gives 3, and a
        /// collectCoinStoreHoursDuration of -1 gives 6.
        /// </summary>
        private void setDefaultValues()
        {
            HourlyBonusBaseAmountValue = 500;
            HourlyCoinStoreBaseAmountValue = 500;
            HourlyBonusLevelRise = 20;
            HourlyCoinStoreLevelRise = 20;
            float collectHours = GameConfig.data.collectHoursDuration;
            if (collectHours <= 0f)
            {
                collectHours = 3f;
            }
            HourlyBonusCollectInterval = collectHours;
            float coinStoreCollectHours = GameConfig.data.collectCoinStoreHoursDuration;
            if (coinStoreCollectHours <= 0f)
            {
                coinStoreCollectHours = 6f;
            }
            HourlyCoinStoreBonusCollectInterval = coinStoreCollectHours;
            LevelUpBaseNeededScoreFactor = 200;
            LevelUpNeededScorePow = 3;
            LevelUpBaseReward = 300;
            LevelUpRewardRise = 50;
            LevelUpRewardDivider = 100;
            // A config multiplier of 2.7 passes the check and is truncated to 2 by the int cast
            // below. A value of 0.5 also passes and becomes 0, because only values at or below
            // zero fall back to 1.
            float scoreFactorMultiplier = GameConfig.data.MULTIPLIER_OF_BASE_SCORE_FACTOR_FOR_LEVELING;
            if (scoreFactorMultiplier <= 0f)
            {
                scoreFactorMultiplier = 1f;
            }
            MultiplierOfBaseScoreFactorForLeveling = (int)scoreFactorMultiplier;
            // Both lists are built fresh on each call, so a reset never hands back a list that a
            // caller may have changed.
            CompleteBetUnlockSortedDictionary = createDefaultBetUnlockList();
            CompletePremiumBetList = createDefaultPremiumBetList();
        }

        /// <summary>
        /// Pairs are (level, value), the same order in which the server reply is parsed. They
        /// ascend by level with gaps, for example 5 then 7.
        /// </summary>
        private List<KeyValuePair<int, int>> createDefaultBetUnlockList()
        {
            List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>();
            list.Add(new KeyValuePair<int, int>(1, 1));
            list.Add(new KeyValuePair<int, int>(2, 5));
            list.Add(new KeyValuePair<int, int>(3, 10));
            list.Add(new KeyValuePair<int, int>(4, 20));
            list.Add(new KeyValuePair<int, int>(5, 50));
            list.Add(new KeyValuePair<int, int>(7, 100));
            list.Add(new KeyValuePair<int, int>(9, 200));
            list.Add(new KeyValuePair<int, int>(13, 500));
            list.Add(new KeyValuePair<int, int>(16, 1000));
            list.Add(new KeyValuePair<int, int>(20, 2000));
            list.Add(new KeyValuePair<int, int>(25, 5000));
            list.Add(new KeyValuePair<int, int>(35, 10000));
            list.Add(new KeyValuePair<int, int>(50, 25000));
            list.Add(new KeyValuePair<int, int>(70, 50000));
            list.Add(new KeyValuePair<int, int>(100, 100000));
            list.Add(new KeyValuePair<int, int>(200, 500000));
            list.Add(new KeyValuePair<int, int>(300, 1000000));
            list.Add(new KeyValuePair<int, int>(400, 5000000));
            return list;
        }

        private List<int> createDefaultPremiumBetList()
        {
            // Eleven ascending values. A server list with at least one entry replaces this whole
            // list.
            return new List<int>
			{
				1,
				3,
				5,
				10,
				15,
				20,
				30,
				40,
				50,
				75,
				100
			};
        }

        /// <summary>
        /// The player argument only feeds Reporter's standard request fields. The result arrives
        /// later through onModifiersReceived or onModifiersFailed, so values read right after this
        /// call are still the old ones.
        /// </summary>
        public void getModifiersFromServer(IPlayer player)
        {
            if (!ShouldUpdate)
            {
                return;
            }
            if (!isInitialized)
            {
                global::UnityEngine.Debug.LogError("[AppSettingsManager] getModifiersFromServer: You must Initialize AppSettingsManager before fetching modifiers from server");
                return;
            }
            ServerRequest standardServerRequest = Reporter.getStandardServerRequest(player);
            // Both callbacks are bound to this object, so a reply updates the singleton's values
            // whenever it arrives.
            standardServerRequest.sendRequest("get/app/modifiers", new ServerRequest.OnCompletion(this.onModifiersReceived), new ServerRequest.OnFailure(this.onModifiersFailed));
        }

        private void onModifiersReceived(ServerResponse response)
        {
            try
            {
                // Anything that throws inside this try lands in the catch, which resets all values
                // to defaults. That includes a malformed body or an array element with no keys.
                JSONObject json = new JSONObject(response.text, false);
                LogManager.sharedManager.Log("[AppSettingsManager] getModifiersFromServer: Update AppSettings " + response.text);
                JSONObject success = json.GetField("success");
                JSONObject modifiers = json.GetField("appModifiersInfo");
                JSONObject betUnlocks = json.GetField("completeBetUnlockDictionary");
                JSONObject premiumBetList = json.GetField("completePremiumBetList");
                // A missing success field counts the same as false and resets to defaults. When
                // success is true, each of the three sections is applied only if it is present; an
                // absent section leaves its current values untouched.
                if (success != null && success.b)
                {
                    if (modifiers != null)
                    {
                        // Every key is checked against every name with separate ifs. Unknown keys
                        // are ignored, and a repeated key is applied each time, so the last one
                        // wins. Numbers arrive as floats and the int casts truncate, so 20.9
                        // becomes 20.
                        for (int i = 0; i < modifiers.keys.Count; i++)
                        {
                            if (modifiers.keys[i] == "hourly_bonus_base_amount_value")
                            {
                                HourlyBonusBaseAmountValue = (int)modifiers[i].n;
                            }
                            if (modifiers.keys[i] == "hourly_bonus_level_rise")
                            {
                                HourlyBonusLevelRise = (int)modifiers[i].n;
                            }
                            if (modifiers.keys[i] == "hourly_bonus_collect_interval")
                            {
                                HourlyBonusCollectInterval = (float)modifiers[i].n;
                            }
                            if (modifiers.keys[i] == "hourly_coin_store_bonus_base_amount_value")
                            {
                                HourlyCoinStoreBaseAmountValue = (int)modifiers[i].n;
                            }
                            if (modifiers.keys[i] == "hourly_coin_store_bonus_level_rise")
                            {
                                HourlyCoinStoreLevelRise = (int)modifiers[i].n;
                            }
                            if (modifiers.keys[i] == "hourly_coin_store_bonus_collect_interval")
                            {
                                HourlyCoinStoreBonusCollectInterval = (float)modifiers[i].n;
                            }
                            if (modifiers.keys[i] == "level_up_base_needed_score_factor")
                            {
                                LevelUpBaseNeededScoreFactor = (int)modifiers[i].n;
                            }
                            if (modifiers.keys[i] == "level_up_needed_score_pow")
                            {
                                LevelUpNeededScorePow = (int)modifiers[i].n;
                            }
                            if (modifiers.keys[i] == "level_up_base_reward")
                            {
                                LevelUpBaseReward = (int)modifiers[i].n;
                            }
                            if (modifiers.keys[i] == "level_up_reward_rise")
                            {
                                LevelUpRewardRise = (int)modifiers[i].n;
                            }
                            if (modifiers.keys[i] == "level_up_reward_divider")
                            {
                                LevelUpRewardDivider = (int)modifiers[i].n;
                            }
                            if (modifiers.keys[i] == "multiplier_of_base_score_factor_for_leveling")
                            {
                                MultiplierOfBaseScoreFactorForLeveling = (int)modifiers[i].n;
                            }
                        }
                    }
                    if (betUnlocks != null)
                    {
                        List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>();
                        // Each element is read as an object whose first key is the level as text
                        // and whose first value is numeric, so {"7":100} becomes (7, 100). An
                        // element whose key does not parse as an int is skipped.
                        for (int j = 0; j < betUnlocks.Count; j++)
                        {
                            string key = betUnlocks[j].keys[0];
                            int value = (int)betUnlocks[j][0].n;
                            int level = 0;
                            if (int.TryParse(key, out level))
                            {
                                list.Add(new KeyValuePair<int, int>(level, value));
                            }
                        }
                        // An empty or wholly unparsable array keeps the current list rather than
                        // clearing it.
                        if (list.Count > 0)
                        {
                            CompleteBetUnlockSortedDictionary = list;
                        }
                    }
                    if (premiumBetList != null)
                    {
                        List<int> premiumBets = new List<int>();
                        int index = 0;
                        while (index < premiumBetList.Count)
                        {
                            // Each value is truncated to int, and the order of the reply is kept.
                            premiumBets.Add((int)premiumBetList[index].n);
                            index++;
                        }
                        // As with bet unlocks, an empty array leaves the existing list in place.
                        if (premiumBets.Count > 0)
                        {
                            CompletePremiumBetList = premiumBets;
                        }
                    }
                }
                else
                {
                    LogManager.sharedManager.LogWarnning("[AppSettingsManager] getModifiersFromServer: Unable to update App Settings. Server response success = false");
                    // Resets all settings, so values from an earlier successful reply are lost
                    // too.
                    setDefaultValues();
                }
            }
            catch (Exception ex)
            {
                LogManager.sharedManager.LogError("[AppSettingsManager] getModifiersFromServer: Failed in unity new Unable to update App Settings Because of an exception : " + ex.ToString());
                // Values that this same reply applied before the exception are replaced by
                // defaults here.
                setDefaultValues();
            }
        }

        private void onModifiersFailed(ServerResponse response)
        {
            // A network or server failure resets every value to defaults before the error text is
            // logged.
            setDefaultValues();
            LogManager.sharedManager.LogError("[AppSettingsManager] getModifiersFromServer: Invalid response from server. Error: " + response.error);
        }
    }

    /// <summary>
    /// Tracks one asset bundle download. It collects distinct holder keys and forwards progress and
    /// completion to subscribers, passing the bundle name as the first argument.
    /// </summary>
    public class AssetBundleDownloadProcess
    {
        public string assetBundleName;

        /// <summary>
        /// AddHolderKey keeps this list free of duplicates. Each add costs a linear scan through
        /// Contains.
        /// </summary>
        private List<string> holderKeys = new List<string>();

        private Action<string, float> progressHandler;

        private Action<string, AssetBundleManager.DownloadCompletionInfo> completionHandler;

        public AssetBundleDownloadProcess(string bundleName)
        {
            assetBundleName = bundleName;
        }

        public event Action<string, float> reportProgress
        {
            // Synchronized locks on this object during add and remove, so concurrent subscriptions
            // do not lose handlers. Raising the events in setProgress and setCompletionStatus
            // takes no such lock.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                progressHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                progressHandler -= value;
            }
        }

        public event Action<string, AssetBundleManager.DownloadCompletionInfo> OnDownloadComplete
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                completionHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                completionHandler -= value;
            }
        }

        public void AddHolderKey(string HolderKey)
        {
            // Uses the default string equality, which is case-sensitive, so "Hud" and "hud" are
            // both kept.
            if (!holderKeys.Contains(HolderKey))
            {
                holderKeys.Add(HolderKey);
            }
        }

        public List<string> getHolderKeys()
        {
            // Returns the live list, so changes made by the caller bypass the duplicate check in
            // AddHolderKey.
            return holderKeys;
        }

        public void setProgress(float progress)
        {
            // Nothing happens when no handler is subscribed. Otherwise every subscriber receives
            // (assetBundleName, progress).
            if (progressHandler != null)
            {
                progressHandler(assetBundleName, progress);
            }
        }

        /// <summary>
        /// reportFailure and reportSuccess differ only in the result value. Both stamp this
        /// process's bundle name and the local flag, then pass the info to setCompletionStatus.
        /// </summary>
        public void reportFailure(bool isLocalDownload)
        {
            AssetBundleManager.DownloadCompletionInfo downloadCompletionInfo = new AssetBundleManager.DownloadCompletionInfo();
            downloadCompletionInfo.bundleName = assetBundleName;
            downloadCompletionInfo.localDownload = isLocalDownload;
            downloadCompletionInfo.result = AssetBundleManager.DownloadCompletionResult.DownloadFailed;
            setCompletionStatus(downloadCompletionInfo);
        }

        public void reportSuccess(bool isLocalDownload)
        {
            AssetBundleManager.DownloadCompletionInfo downloadCompletionInfo = new AssetBundleManager.DownloadCompletionInfo();
            downloadCompletionInfo.bundleName = assetBundleName;
            downloadCompletionInfo.localDownload = isLocalDownload;
            downloadCompletionInfo.result = AssetBundleManager.DownloadCompletionResult.DownloadSucceeded;
            setCompletionStatus(downloadCompletionInfo);
        }

        /// <summary>
        /// This method is public, so callers can pass an info they built themselves. The first
        /// argument handed to subscribers always comes from this process, even if info.bundleName
        /// differs.
        /// </summary>
        public void setCompletionStatus(AssetBundleManager.DownloadCompletionInfo info)
        {
            if (completionHandler != null)
            {
                completionHandler(assetBundleName, info);
            }
        }
    }
}
