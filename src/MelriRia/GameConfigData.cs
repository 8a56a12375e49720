using System;
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// The values of GameConfig, as they stand in the shipped data.
	/// </summary>
	[Serializable]
	public class GameConfigData
	{
		public string APP_ID;
		public string APP_NAME;
		public string APP_VERSION;
		public string SERVER_URL;
		public string FIRST_STAGE;
		public string APPSFLYER_DEV_KEY;
		public string FB_APP_ID;

		public bool HAS_LOBBY;
		public bool HAS_STAGE_LOADER;
		public bool HAS_COLLECT_COMPONENT;
		public bool HAS_COIN_STORE_COLLECT_COMPONENT;
		public bool HAS_FEATURED_MACHINE_FROM_SERVER;
		public bool USE_EXPERIMENTAL_ADMOB_MEDIATION;

		public long STARTING_BALANCE;
		public long STARTING_PREMIUM_BALANCE;
		public float collectHoursDuration;
		public float collectCoinStoreHoursDuration;
		public float MULTIPLIER_OF_BASE_SCORE_FACTOR_FOR_LEVELING;
		public int FACEBOOK_CONNECT_REWARD_LEVEL_MULTIPLIER;

		public ProgressiveJackpotConfiguration PROGRESSIVE_JACKPOT_CONFIGURATION;
		public List<StageRequirements> STAGES_REQUIREMENTS;
		public List<AssetBundleConfiguration> STAGES_CONFIGURATIONS;

		/// <summary>
		/// Null when the stage has no configuration; such a stage loads from its prefab.
		/// </summary>
		public AssetBundleConfiguration getStageConfiguration(string stageName)
		{
			return STAGES_CONFIGURATIONS.Find(configuration => configuration.name == stageName);
		}

		public StageRequirements getStageRequirements(string stageName)
		{
			return STAGES_REQUIREMENTS.Find(requirements => requirements.stageName == stageName);
		}
	}
}
