/*
 * Wraps one GameData and one FacebookData behind the game's player interfaces, loading both when
 * constructed. Most setters and add methods change a GameData field and call save straight away,
 * so each change is persisted immediately; the Facebook setters only change facebookData.
 * addBalance raises onBalanceChanged after saving, while premium balance and other changes raise
 * nothing.
 */
using System;
using UnityEngine;

namespace MelriRia
{
	public class Player : IFacebookData, IPlayer
	{
		public const string JSON_BALANCE = "balance";

		private GameData playerData;
		private FacebookData facebookData;
		/// <summary>
		/// Backing delegate for onBalanceChanged; the event's add and remove just combine into it.
		/// </summary>
		private Action _onBalanceChanged;
		public Player ()
		{
			playerData = new GameData ();
			playerData.load ();

			facebookData = new FacebookData();
			facebookData.Load();
		}

		/// <summary>
		/// Each tier setter saves all of GameData, not just the tier value.
		/// </summary>
		public long BronzeJackpot
		{
			get{ return playerData.bronzeJackpot; } 
			set{
				playerData.bronzeJackpot = value;
				playerData.save();
			}
		}
		public long SilverJackpot
		{
			get{ return playerData.silverJackpot; } 
			set{
				playerData.silverJackpot = value;
				playerData.save();
			}
		}
		public long GoldJackpot
		{
			get{ return playerData.goldJackpot; } 
			set{
				playerData.goldJackpot = value;
				playerData.save();
			}
		}

		public event Action onBalanceChanged {
			add {
				_onBalanceChanged += value;
			}
			remove {
				_onBalanceChanged -= value;
			}
		}

		#region function interface

		/// <summary>
		/// Goes through the clamped setter: balance 30 with change -50 ends at 0, and subscribers
		/// are notified after the save; with no subscribers the call is skipped.
		/// </summary>
		public void addBalance (long change)
		{
			playerData.balance += change;
			playerData.save ();

			if(_onBalanceChanged != null)
				_onBalanceChanged();
		}

		public void addPremiumBalance(long change)
		{
			playerData.premiumBalance += change;
			playerData.save ();
		}

		public void addScore (long change)
		{
			playerData.score += change;
			playerData.save ();
		}

		/// <summary>
		/// A bet equal to the balance is allowed: balance 100 with bet 100 returns true.
		/// </summary>
		public bool canBet (int bet)
		{
			if (bet <= playerData.balance)
				return true;

			return false;
		}

		public bool canPremiumBet(int bet)
		{
			if (bet <= playerData.premiumBalance)
				return true;

			return false;
		}

		public DateTime getNextCollectDate()
		{
			return playerData.nextCollectDate;
		}

		public DateTime getNextCoinStoreCollectDate()
		{
			return playerData.nextCoinStoreCollectDate;            
		}

		public DateTime getLastPlayedDate()
		{
			return playerData.lastPlayedDate;
		}

		public int getConcurrentDaysPlayed()
		{
			return playerData.concurrentDaysPlayed;
		}

		/// <summary>
		/// Checks the store rather than the loaded fields; since save writes all three tier keys,
		/// this turns true after the first save of any player data.
		/// </summary>
		public bool hasProgressiveJackpotBeenSet()
		{
			return PlayerPreferencesWriter.HasKey(GameData.BRONZE_JACKPOT_ENTRY_TAG) 
				&& PlayerPreferencesWriter.HasKey(GameData.SILVER_JACKPOT_ENTRY_TAG) 
				&& PlayerPreferencesWriter.HasKey(GameData.GOLD_JACKPOT_ENTRY_TAG);  
		}

		/// <summary>
		/// Reads storage through GameData.hasKey, not the jackpot field, which always holds a
		/// value.
		/// </summary>
		public bool hasJackpotSet()
		{
			return playerData.hasKey(GameData.JACKPOT_ENTRY_TAG);
		}

		public void setNextCollectDate(DateTime nextCollectDate)
		{
			playerData.nextCollectDate = nextCollectDate;
			playerData.save();
		}

		public void setNextCollectCoinStoreDate(DateTime nextCollectDate)
		{
			playerData.nextCoinStoreCollectDate = nextCollectDate;
			playerData.save();
		}

		public void setLastPlayedDate(DateTime lastPlayedDate)
		{
			playerData.lastPlayedDate = lastPlayedDate;
			playerData.save();
		}

		public void setConcurrentDaysPlayed(int concurrentDaysPlayed)
		{
			playerData.concurrentDaysPlayed = concurrentDaysPlayed;
			playerData.save();
		}

		public long getBalance ()
		{
			return playerData.balance;
		}		

		public long getPremiumBalance()
		{
			return playerData.premiumBalance;
		}

		public int getLevel ()
		{
			return playerData.level;
		}

		/// <summary>
		/// No cap or floor; a negative argument lowers the level.
		/// </summary>
		public void addLevel (int levels)
		{
			playerData.level += levels;
			playerData.save ();
		}

		public int getLastBetIndex ()
		{
			return playerData.lastBet;
		}

		public int getLastPremiumBetIndex()
		{
			return playerData.lastPremiumBet;
		}

		public void setLastBetIndex (int lastBetIndex)
		{
			playerData.lastBet = lastBetIndex;
			playerData.save ();
		}

		public void setLastPremiumBetIndex(int lastBetIndex)
		{
			playerData.lastPremiumBet = lastBetIndex;
			playerData.save ();
		}

		public long getScore ()
		{
			return playerData.score;
		}

		/// <summary>
		/// Read-only here; Player offers no way to change the jackpot.
		/// </summary>
		public long Jackpot {
			get {
				return playerData.jackpot;
			}
		}

		public bool hasSeenBonus ()
		{
			return playerData.hasSeenBonus;
		}

		public void setHasSeenBonus (bool hasSeenBonus)
		{
			playerData.hasSeenBonus = hasSeenBonus;
			playerData.save ();
		}

		/// <summary>
		/// Levels up at most once per call when score reaches the requirement for the current
		/// level; score resets to 0, so any excess is dropped. If level 3 needs 500 and score is
		/// 620, the result is level 4 with score 0, saved by addLevel.
		/// </summary>
		public void levelUp ()
		{
			double requiredScore = LevelComponent.getLevelUpNeededScore (getLevel ());
			if (requiredScore <= getScore ())
			{
				playerData.score = 0;
				addLevel (1);
			}
		}

		public string getDeviceId()
		{
			return playerData.deviceId;
		}

		#endregion

		//facebook interface
		#region IFacebookData implementation

		public void setFacebookID (string fbid)
		{
			// Changes facebookData only; no save happens here.
			facebookData.fbid = fbid;
		}

		public string getFacebookID ()
		{
			return facebookData.fbid;
		}

		public bool didConnectToFB ()
		{
			return facebookData.didConnectToFB;
		}

		public void setDidConnectToFB (bool didConnectToFB)
		{
			facebookData.didConnectToFB = didConnectToFB;
		}

		/// <summary>
		/// Re-reads stored values into the existing objects; GameData fields with no stored key
		/// keep their current values rather than resetting.
		/// </summary>
		public void load ()
		{
			playerData.load ();
			facebookData.Load();
		}

		public void increaseEventCounter ()
		{
			playerData.eventsCounter++;
			playerData.save ();
		}

		public long getEventCounter ()
		{
			return playerData.eventsCounter;
		}

		public string getLastPlayedVersion() 
		{
			return playerData.lastPlayedAppVersion;
		}

		/// <summary>
		/// Marks the running app version as seen by copying GameConfig.data.APP_VERSION into the
		/// field and saving.
		/// </summary>
		public void hasSeenWhatsNew() 
		{
			playerData.lastPlayedAppVersion = GameConfig.data.APP_VERSION;
			playerData.save();
		}

		public void setNotificationState(bool notificationState)
		{
			playerData.isNotificationOn = notificationState;
			playerData.save();
		}

		public bool getNotificationState()
		{
			return playerData.isNotificationOn;
		}

		/// <summary>
		/// Clamped to 0..1 before saving: 1.4 stores 1, -0.2 stores 0.
		/// </summary>
		public float musicVolume
		{
			get
			{
				return playerData.musicVolume;
			}
			set
			{
				playerData.musicVolume = Mathf.Clamp01(value);
				playerData.save();
			}
		}

		public bool seenCollectIndic
		{
			get
			{
				return playerData.seenCollectIndiciation; 
			}
			set
			{
				playerData.seenCollectIndiciation = value;
				playerData.save();
			}
		}

		public bool hasTakenCoinStoreBonus
		{
			get
			{
				return playerData.hasTakenCoinStoreBonus;
			}
			set
			{
				playerData.hasTakenCoinStoreBonus = value;
				playerData.save();
			}
		}

		/// <summary>
		/// Same 0..1 clamp as musicVolume.
		/// </summary>
		public float soundEffectVolume
		{
			get
			{
				return playerData.soundEffectVolume;
			}

			set
			{
				playerData.soundEffectVolume = Mathf.Clamp01(value);
				playerData.save();
			}
		}

		public bool seenPremiumCoinsMachineIndication
		{
			get
			{
				return playerData.seenPremiumMachineIndication;
			}
			set
			{
				playerData.seenPremiumMachineIndication = value;
				playerData.save();
			}
		}

		public bool seenPremiumCoinsSpinIndication
		{
			get
			{
				return playerData.seenPremiumCoinsSpinIndication;
			}
			set
			{
				playerData.seenPremiumCoinsSpinIndication = value;
				playerData.save();
			}
		}

		#endregion
	}
}
