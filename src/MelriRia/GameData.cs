/*
 * Holds one player's persisted game state and copies it to and from PlayerPreferencesWriter under
 * the string keys declared below. The constructor seeds the balances from GameConfig and the
 * bronze, silver and gold jackpots from the progressive-jackpot configuration. load then replaces
 * fields from any stored keys and keeps the seeded or default values otherwise. save writes the
 * fields back and flushes with a single Save call. Balance setters clamp negatives to zero, and
 * dates travel as the string form of DateTime.ToBinary.
 */
using System;

namespace MelriRia
{
	public class GameData
	{ 
		/// <summary>
		/// Starting value of jackpot, kept when load finds no stored jackpot entry.
		/// </summary>
		public const long INITIAL_DEFAULT_JACKPOT = 1000000;
		public static readonly int INITIAL_SCORE = 0;

		#region keys

		/// <summary>
		/// These strings are the storage keys; changing one makes load miss values already saved
		/// under the old name, so the field falls back to its default.
		/// </summary>
		public static readonly string BALANCE_ENTRY_TAG = "balance";
		public static readonly string COLLECT_INDIC_SEEN_TAG = "collect_indic_seen_tag";
		public static readonly string PREMIUM_BALANCE_ENTRY_TAG = "premium_balance";
		public static readonly string PREMIUM_BET_MACHINE_INDICAITON_SEEN_TAG = "premium_machie_indication_seen";
		public static readonly string PREMIUM_BET_SPIN_INDICATION_SEEN_TAG = "premium_spin_indication_seen";

		public static readonly string SCORE_ENTRY_TAG = "score";
		public static readonly string LEVEL_ENTRY_TAG = "level";
		public static readonly string LAST_BET_ENTRY_TAG = "lastBet";
		public static readonly string LAST_PREMIUM_BET_ENTRY_TAG = "lastPremiumBet";
		public static readonly string JACKPOT_ENTRY_TAG = "jackpot";
		public static readonly string BRONZE_JACKPOT_ENTRY_TAG = "bronzeJackpot";
		public static readonly string SILVER_JACKPOT_ENTRY_TAG = "silverJackpot";
		public static readonly string GOLD_JACKPOT_ENTRY_TAG = "goldJackpot";
		public static readonly string NEXT_COLLECT_ENTRY_TAG = "nextCollect";
		public static readonly string NEXT_COIN_STORE_COLLECT_ENTRY_TAG = "nextCoinStoreCollectDate";
		public static readonly string LAST_PLAYED_DATE_ENTRY_TAG = "lastPlayedDate";
		public static readonly string CONCURRENT_DAYS_PLAYED_ENTRY_TAG = "concurrentDaysPlayed";
		public static readonly string DEVICE_ID_ENTRY_TAG = "deviceId";
		public static readonly string SEEN_BONUS_ENTRY_TAG = "seenBonus";
		public static readonly string TOOK_COIN_STORE_BONUS = "tookCoinStoreBonus";
		public static readonly string EVENT_COUNTER_ENTRY_TAG = "eventCounter";
		public static readonly string LAST_PLAYED_APP_VERSION = "last_played_app_version";
		public static readonly string LAST_NOTIFICATION_STATE_TAG = "last_notification_state";
		public static readonly string SOUND_EFFECT_VOLUME_TAG = "sound_efect_volume";
		public static readonly string MUSIC_VOLUME_TAG = "music_volume";
		public static readonly string SPIN_ID_TAG = "spinId";
		/// <summary>
		/// Starting level for a new player; load replaces it with any stored level.
		/// </summary>
		public static readonly int INITIAL_LEVEL = 1;

		#endregion

		/// <summary>
		/// Clamps below zero instead of rejecting: a balance of 30 given -50 becomes 0, not -20.
		/// </summary>
		public long balance { 
			get{ return _balance; } 
			set{ 
				_balance = value;
				if(_balance < 0) _balance = 0;
			} 
		}

		/// <summary>
		/// Same clamp as balance, applied to the premium currency.
		/// </summary>
		public long premiumBalance { 
			get{ return _premiumBalance; } 
			set{
				_premiumBalance = value;

				if(_premiumBalance < 0)
				{
					_premiumBalance = 0;
				} 
			} 
		}

		public long jackpot = INITIAL_DEFAULT_JACKPOT;
		/// <summary>
		/// Backing fields; the constructor writes them directly, so configured starting balances
		/// skip the clamp.
		/// </summary>
		private long _balance, _premiumBalance;
		public long bronzeJackpot;
		public long silverJackpot;
		public long goldJackpot;
		public long score;
		public int level = INITIAL_LEVEL;

		public int lastBet;
		public int lastPremiumBet;

		/// <summary>
		/// Dates start at construction time and stay there unless load finds stored values.
		/// </summary>
		public DateTime nextCollectDate = DateTime.Now;
		public DateTime nextCoinStoreCollectDate = DateTime.Now;
		public DateTime lastPlayedDate = DateTime.Now;
		public int concurrentDaysPlayed;
		public string deviceId;
		public bool hasSeenBonus;
		public long eventsCounter;
		private string spinId;
		/// <summary>
		/// Fallback only until load runs, which sets it from storage or from the current
		/// GameConfig.data.APP_VERSION.
		/// </summary>
		public string lastPlayedAppVersion = "0.82";
		public bool isNotificationOn = true;
		public bool seenCollectIndiciation = false;
		public bool hasTakenCoinStoreBonus = false;
		/// <summary>
		/// These volume defaults are written to storage on the first load that finds no saved
		/// volume.
		/// </summary>
		public float soundEffectVolume = 0.5f;
		public float musicVolume = 0.75f;

		public bool seenPremiumMachineIndication = false;
		public bool seenPremiumCoinsSpinIndication = false;

		/// <summary>
		/// Reads GameConfig.data, so the configuration must be available before any GameData is
		/// built; the jackpots seeded here then act as floors in load.
		/// </summary>
		public GameData ()
		{
			//Initialize*
			_balance = GameConfig.data.STARTING_BALANCE;
			_premiumBalance = GameConfig.data.STARTING_PREMIUM_BALANCE;

			InitializeJackpots();
		}

		public void save()
		{
			PlayerPreferencesWriter.SetLong(BALANCE_ENTRY_TAG, balance);
			PlayerPreferencesWriter.SetLong(PREMIUM_BALANCE_ENTRY_TAG, premiumBalance);
			PlayerPreferencesWriter.SetLong(SCORE_ENTRY_TAG, score);
			PlayerPreferencesWriter.SetInt(LEVEL_ENTRY_TAG, level);
			// Dates go out as the decimal string of ToBinary, which load parses with
			// Convert.ToInt64 and turns back with FromBinary, keeping the DateTimeKind.
			PlayerPreferencesWriter.SetString(NEXT_COLLECT_ENTRY_TAG, nextCollectDate.ToBinary().ToString());
			PlayerPreferencesWriter.SetString(NEXT_COIN_STORE_COLLECT_ENTRY_TAG, nextCoinStoreCollectDate.ToBinary().ToString());
			PlayerPreferencesWriter.SetString(LAST_PLAYED_DATE_ENTRY_TAG, lastPlayedDate.ToBinary().ToString());
			PlayerPreferencesWriter.SetInt(CONCURRENT_DAYS_PLAYED_ENTRY_TAG, concurrentDaysPlayed);
			PlayerPreferencesWriter.SetString(DEVICE_ID_ENTRY_TAG, deviceId);
			// Stored as 1 or 0; load treats any non-zero value as true.
			PlayerPreferencesWriter.SetInt    (SEEN_BONUS_ENTRY_TAG, hasSeenBonus ? 1 : 0);
			PlayerPreferencesWriter.SetInt (LAST_BET_ENTRY_TAG, lastBet);
			PlayerPreferencesWriter.SetInt(LAST_PREMIUM_BET_ENTRY_TAG, lastPremiumBet);
			PlayerPreferencesWriter.SetLong(EVENT_COUNTER_ENTRY_TAG, eventsCounter);
			// Writes the running app version, not the lastPlayedAppVersion field, so any save
			// records the current version as last played.
			PlayerPreferencesWriter.SetString(LAST_PLAYED_APP_VERSION, GameConfig.data.APP_VERSION);
			PlayerPreferencesWriter.SetBool(LAST_NOTIFICATION_STATE_TAG, isNotificationOn);

			PlayerPreferencesWriter.SetLong(BRONZE_JACKPOT_ENTRY_TAG, bronzeJackpot);
			PlayerPreferencesWriter.SetLong(SILVER_JACKPOT_ENTRY_TAG, silverJackpot);
			PlayerPreferencesWriter.SetLong(GOLD_JACKPOT_ENTRY_TAG, goldJackpot);

			PlayerPreferencesWriter.SetFloat(SOUND_EFFECT_VOLUME_TAG, soundEffectVolume);
            PlayerPreferencesWriter.SetFloat(MUSIC_VOLUME_TAG, musicVolume);

			PlayerPreferencesWriter.SetBool (COLLECT_INDIC_SEEN_TAG, seenCollectIndiciation);
			PlayerPreferencesWriter.SetBool (TOOK_COIN_STORE_BONUS, hasTakenCoinStoreBonus);

			PlayerPreferencesWriter.SetBool(PREMIUM_BET_MACHINE_INDICAITON_SEEN_TAG, seenPremiumMachineIndication);
			PlayerPreferencesWriter.SetBool(PREMIUM_BET_SPIN_INDICATION_SEEN_TAG, seenPremiumCoinsSpinIndication);

			// Called once after all values are set, rather than after each one.
			PlayerPreferencesWriter.Save();
		}

		/// <summary>
		/// Asks the store directly, so it reflects what has been written, not which fields load
		/// filled.
		/// </summary>
		public bool hasKey(string key)
		{
			return PlayerPreferencesWriter.HasKey(key);
		}

		/// <summary>
		/// For each key it reads the stored value when present; for the event counter, device id,
		/// app version and the settings and indication flags it instead writes the current default
		/// when the key is missing, so a later load finds it. Several of those branches call Save
		/// at once.
		/// </summary>
		public void load()
		{
			//Balance
			if (PlayerPreferencesWriter.HasKey (BALANCE_ENTRY_TAG))
				balance = PlayerPreferencesWriter.GetLong (BALANCE_ENTRY_TAG);

			if (PlayerPreferencesWriter.HasKey (PREMIUM_BALANCE_ENTRY_TAG))
				premiumBalance = PlayerPreferencesWriter.GetLong (PREMIUM_BALANCE_ENTRY_TAG);
			
			// The plain jackpot is taken as stored, with no floor.
			if (PlayerPreferencesWriter.HasKey (JACKPOT_ENTRY_TAG))
				jackpot = PlayerPreferencesWriter.GetLong (JACKPOT_ENTRY_TAG);

			// A stored tier jackpot never loads below its configured initial value: stored 4000
			// with initial 5000 loads as 5000.
			if (PlayerPreferencesWriter.HasKey (BRONZE_JACKPOT_ENTRY_TAG))
			{
				long bronzeMemory = PlayerPreferencesWriter.GetLong( BRONZE_JACKPOT_ENTRY_TAG );
				if(bronzeMemory < bronzeJackpot) bronzeMemory = bronzeJackpot;
				bronzeJackpot = bronzeMemory;
			}

			if (PlayerPreferencesWriter.HasKey (SILVER_JACKPOT_ENTRY_TAG))
			{
				long silverMemory = PlayerPreferencesWriter.GetLong(SILVER_JACKPOT_ENTRY_TAG);
				if(silverMemory < silverJackpot) silverMemory = silverJackpot;
				silverJackpot = silverMemory;
			}

			if (PlayerPreferencesWriter.HasKey (GOLD_JACKPOT_ENTRY_TAG))
			{
				long goldMemory = PlayerPreferencesWriter.GetLong(GOLD_JACKPOT_ENTRY_TAG);
				if(goldMemory < goldJackpot) goldMemory = goldJackpot;
				goldJackpot = goldMemory;
			}

			//Score
			if (PlayerPreferencesWriter.HasKey (SCORE_ENTRY_TAG))
				score = PlayerPreferencesWriter.GetLong (SCORE_ENTRY_TAG);

			//Level
			if (PlayerPreferencesWriter.HasKey (LEVEL_ENTRY_TAG))
			{
				// Level is taken as stored, with no floor at INITIAL_LEVEL.
				level = PlayerPreferencesWriter.GetInt (LEVEL_ENTRY_TAG);
			}

			if (PlayerPreferencesWriter.HasKey (LAST_BET_ENTRY_TAG)) 
				lastBet = PlayerPreferencesWriter.GetInt (LAST_BET_ENTRY_TAG);

			if(PlayerPreferencesWriter.HasKey( LAST_PREMIUM_BET_ENTRY_TAG ))
				lastPremiumBet = PlayerPreferencesWriter.GetInt( LAST_PREMIUM_BET_ENTRY_TAG );
			
			if (PlayerPreferencesWriter.HasKey (NEXT_COLLECT_ENTRY_TAG))
			{
				// A stored string that is not a whole number makes Convert.ToInt64 throw, which
				// ends load here.
				long collectDiff = Convert.ToInt64 (PlayerPreferencesWriter.GetString (NEXT_COLLECT_ENTRY_TAG));
				nextCollectDate = DateTime.FromBinary (collectDiff);
			}
			if (PlayerPreferencesWriter.HasKey (NEXT_COIN_STORE_COLLECT_ENTRY_TAG))
			{
				long collectDiff = Convert.ToInt64 (PlayerPreferencesWriter.GetString (NEXT_COIN_STORE_COLLECT_ENTRY_TAG));
				nextCoinStoreCollectDate = DateTime.FromBinary (collectDiff);
			}

			if (PlayerPreferencesWriter.HasKey (LAST_PLAYED_DATE_ENTRY_TAG))
			{
				long collectDiff = Convert.ToInt64(PlayerPreferencesWriter.GetString(LAST_PLAYED_DATE_ENTRY_TAG));
				lastPlayedDate = DateTime.FromBinary(collectDiff);
			} 

			if (PlayerPreferencesWriter.HasKey (CONCURRENT_DAYS_PLAYED_ENTRY_TAG))
			{
				concurrentDaysPlayed = PlayerPreferencesWriter.GetInt (CONCURRENT_DAYS_PLAYED_ENTRY_TAG);
			}  

			if (PlayerPreferencesWriter.HasKey(SEEN_BONUS_ENTRY_TAG))
			{
				// Any non-zero integer reads as true, matching save's 1 or 0.
				hasSeenBonus = !(PlayerPreferencesWriter.GetInt(SEEN_BONUS_ENTRY_TAG) == 0);
			}

			if (PlayerPreferencesWriter.HasKey (EVENT_COUNTER_ENTRY_TAG))
			{
				eventsCounter = PlayerPreferencesWriter.GetLong (EVENT_COUNTER_ENTRY_TAG);
			} else
			{
				// Writes the current count when the key is missing, without a Save call of its
				// own.
				PlayerPreferencesWriter.SetLong (EVENT_COUNTER_ENTRY_TAG, eventsCounter);
			}

			//Device id, generate if we don't have one
			if (PlayerPreferencesWriter.HasKey (DEVICE_ID_ENTRY_TAG))
			{
				deviceId = PlayerPreferencesWriter.GetString( DEVICE_ID_ENTRY_TAG );
			} else
			{
				// A fresh GUID is made only when none is stored and is saved at once, so later
				// loads return the same id.
				deviceId = Guid.NewGuid().ToString();
				PlayerPreferencesWriter.SetString (DEVICE_ID_ENTRY_TAG, deviceId);
				PlayerPreferencesWriter.Save ();
			}

			//Whats new
			if (PlayerPreferencesWriter.HasKey(LAST_PLAYED_APP_VERSION)) //if we have seen it previously
			{
				lastPlayedAppVersion = PlayerPreferencesWriter.GetString(LAST_PLAYED_APP_VERSION);
			} else //otherwise just set the key without passing anything
			{
				// On a first run the current app version is stored and read back, so the field
				// matches what is now saved.
				PlayerPreferencesWriter.SetString(LAST_PLAYED_APP_VERSION, GameConfig.data.APP_VERSION);
				lastPlayedAppVersion = PlayerPreferencesWriter.GetString(LAST_PLAYED_APP_VERSION);
				PlayerPreferencesWriter.Save();
			}

			//Notifications
			if (PlayerPreferencesWriter.HasKey(LAST_NOTIFICATION_STATE_TAG)) //if we have seen it previously
			{
				isNotificationOn = PlayerPreferencesWriter.GetBool(LAST_NOTIFICATION_STATE_TAG);
			} else //otherwise just set the key without passing anything
			{
				PlayerPreferencesWriter.SetBool(LAST_NOTIFICATION_STATE_TAG, isNotificationOn);
				PlayerPreferencesWriter.Save();
			}

			//Sound Effect volume
			if (PlayerPreferencesWriter.HasKey(SOUND_EFFECT_VOLUME_TAG))
			{
				soundEffectVolume = PlayerPreferencesWriter.GetFloat(SOUND_EFFECT_VOLUME_TAG);
			} else
			{
				PlayerPreferencesWriter.SetFloat(SOUND_EFFECT_VOLUME_TAG, soundEffectVolume);
				PlayerPreferencesWriter.Save();
			}

			//Music volume
			if (PlayerPreferencesWriter.HasKey(MUSIC_VOLUME_TAG))
			{
				musicVolume = PlayerPreferencesWriter.GetFloat(MUSIC_VOLUME_TAG);
			} else
			{
				PlayerPreferencesWriter.SetFloat(MUSIC_VOLUME_TAG, musicVolume);
				PlayerPreferencesWriter.Save();
			}

			if (PlayerPreferencesWriter.HasKey (COLLECT_INDIC_SEEN_TAG))
				seenCollectIndiciation = PlayerPreferencesWriter.GetBool (COLLECT_INDIC_SEEN_TAG);
			else 
			{
				// Writes false when missing, the same as the field's default.
				PlayerPreferencesWriter.SetBool (COLLECT_INDIC_SEEN_TAG, false);
				PlayerPreferencesWriter.Save ();
			}

			if (PlayerPreferencesWriter.HasKey (TOOK_COIN_STORE_BONUS))
				hasTakenCoinStoreBonus = PlayerPreferencesWriter.GetBool (TOOK_COIN_STORE_BONUS);
			else 
			{
				PlayerPreferencesWriter.SetBool (TOOK_COIN_STORE_BONUS, false);
				PlayerPreferencesWriter.Save ();
			}

			if(PlayerPreferencesWriter.HasKey(PREMIUM_BET_MACHINE_INDICAITON_SEEN_TAG))
				seenPremiumMachineIndication = PlayerPreferencesWriter.GetBool(PREMIUM_BET_MACHINE_INDICAITON_SEEN_TAG);
			else
			{
				PlayerPreferencesWriter.SetBool(PREMIUM_BET_MACHINE_INDICAITON_SEEN_TAG, seenPremiumMachineIndication);
				PlayerPreferencesWriter.Save();
			}

			if(PlayerPreferencesWriter.HasKey(PREMIUM_BET_SPIN_INDICATION_SEEN_TAG))
				seenPremiumCoinsSpinIndication = PlayerPreferencesWriter.GetBool(PREMIUM_BET_SPIN_INDICATION_SEEN_TAG);
			else
			{
				PlayerPreferencesWriter.SetBool(PREMIUM_BET_SPIN_INDICATION_SEEN_TAG, seenPremiumCoinsSpinIndication);
				PlayerPreferencesWriter.Save();
			}

			// Logs the device id through LogManager.sharedManager once loading finishes.
			LogManager.sharedManager.Log("DEVICE ID IS " + deviceId + ".");
		}

		private void InitializeSpinId()
		{
		}

		private void GenerateStringId()
		{
		}

		/// <summary>
		/// Walks the configured jackpot entries and copies each tier's initialJackpot; a tier
		/// absent from the configuration stays 0, and if a tier appears twice the last entry wins.
		/// </summary>
		private void InitializeJackpots()
		{
			foreach(ProgressiveJackpotParams progressiveJackpotParams in GameConfig.data.PROGRESSIVE_JACKPOT_CONFIGURATION.progressiveJackpots)
			{
				switch(progressiveJackpotParams.jackpotType)
				{
				case eJackpotType.BRONZE:
					// The switch has no default, so entries of any other jackpot type are ignored.
					bronzeJackpot = progressiveJackpotParams.initialJackpot;
					break;
				case eJackpotType.SILVER:
					silverJackpot = progressiveJackpotParams.initialJackpot;
					break;
				case eJackpotType.GOLD:
					goldJackpot = progressiveJackpotParams.initialJackpot;
					break;
				}
			}
		}
	}
}
