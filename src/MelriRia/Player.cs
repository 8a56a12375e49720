using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Facade over GameData and FacebookData; every setter on game data saves the whole profile at
	/// once.
	/// </summary>
	public class Player : IFacebookData, IPlayer
	{
		public const string JSON_BALANCE = "balance";

		private GameData playerData;
		private FacebookData facebookData;
		private Action _onBalanceChanged;
		/// <summary>
		/// Loading happens in the constructor, so a Player is usable straight away.
		/// </summary>
		public Player ()
		{
			playerData = new GameData ();
			playerData.load ();

			facebookData = new FacebookData();
			facebookData.Load();
		}

		public long BronzeJackpot
		{
			get{ return (playerData as GameData).bronzeJackpot; } 
			set{
				(playerData as GameData).bronzeJackpot = value;
				(playerData as GameData).save();
			}
		}
		public long SilverJackpot
		{
			get{ return (playerData as GameData).silverJackpot; } 
			set{
				(playerData as GameData).silverJackpot = value;
				(playerData as GameData).save();
			}
		}
		public long GoldJackpot
		{
			get{ return (playerData as GameData).goldJackpot; } 
			set{
				(playerData as GameData).goldJackpot = value;
				(playerData as GameData).save();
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
		/// The setter floors the balance at zero, so a large debit empties it; listeners run only
		/// after the save.
		/// </summary>
		public void addBalance (long change)
		{
			(playerData as GameData).balance += change;
			(playerData as GameData).save ();

			if(_onBalanceChanged != null)
				_onBalanceChanged();
		}

		/// <summary>
		/// No balance-changed event is raised for premium coins.
		/// </summary>
		public void addPremiumBalance(long change)
		{
			(playerData as GameData).premiumBalance += change;
			(playerData as GameData).save ();
		}

		public void addScore (long change)
		{
			(playerData as GameData).score += change;
			(playerData as GameData).save ();
		}

		/// <summary>
		/// A negative bet always passes.
		/// </summary>
		public bool canBet (int bet)
		{
			if (bet <= (playerData as GameData).balance)
				return true;

			return false;
		}

		public bool canPremiumBet(int bet)
		{
			if (bet <= (playerData as GameData).premiumBalance)
				return true;

			return false;
		}

		public DateTime getNextCollectDate()
		{
			return (playerData as GameData).nextCollectDate;
		}

		public DateTime getNextCoinStoreCollectDate()
		{
			return (playerData as GameData).nextCoinStoreCollectDate;            
		}

		public DateTime getLastPlayedDate()
		{
			return (playerData as GameData).lastPlayedDate;
		}

		public int getConcurrentDaysPlayed()
		{
			return (playerData as GameData).concurrentDaysPlayed;
		}

		/// <summary>
		/// True only when all three progressive jackpot keys are stored.
		/// </summary>
		public bool hasProgressiveJackpotBeenSet()
		{
			return PlayerPreferencesWriter.HasKey(GameData.BRONZE_JACKPOT_ENTRY_TAG) 
				&& PlayerPreferencesWriter.HasKey(GameData.SILVER_JACKPOT_ENTRY_TAG) 
				&& PlayerPreferencesWriter.HasKey(GameData.GOLD_JACKPOT_ENTRY_TAG);  
		}

		public bool hasJackpotSet()
		{
			return (playerData as GameData).hasKey(GameData.JACKPOT_ENTRY_TAG);
		}

		public void setNextCollectDate(DateTime nextCollectDate)
		{
			(playerData as GameData).nextCollectDate = nextCollectDate;
			(playerData as GameData).save();
		}

		public void setNextCollectCoinStoreDate(DateTime nextCollectDate)
		{
			(playerData as GameData).nextCoinStoreCollectDate = nextCollectDate;
			(playerData as GameData).save();
		}

		public void setLastPlayedDate(DateTime lastPlayedDate)
		{
			(playerData as GameData).lastPlayedDate = lastPlayedDate;
			(playerData as GameData).save();
		}

		public void setConcurrentDaysPlayed(int concurrentDaysPlayed)
		{
			(playerData as GameData).concurrentDaysPlayed = concurrentDaysPlayed;
			(playerData as GameData).save();
		}

		public long getBalance ()
		{
			return (playerData as GameData).balance;
		}		

		public long getPremiumBalance()
		{
			return (playerData as GameData).premiumBalance;
		}

		public int getLevel ()
		{
			return (playerData as GameData).level;
		}

		public void addLevel (int levels)
		{
			(playerData as GameData).level += levels;
			(playerData as GameData).save ();
		}

		public int getLastBetIndex ()
		{
			return (playerData as GameData).lastBet;
		}

		public int getLastPremiumBetIndex()
		{
			return (playerData as GameData).lastPremiumBet;
		}

		public void setLastBetIndex (int lastBetIndex)
		{
			(playerData as GameData).lastBet = lastBetIndex;
			(playerData as GameData).save ();
		}

		public void setLastPremiumBetIndex(int lastBetIndex)
		{
			(playerData as GameData).lastPremiumBet = lastBetIndex;
			(playerData as GameData).save ();
		}

		public long getScore ()
		{
			return (playerData as GameData).score;
		}

		public long Jackpot {
			get {
				return (playerData as GameData).jackpot;
			}
		}

		public bool hasSeenBonus ()
		{
			return (playerData as GameData).hasSeenBonus;
		}

		public void setHasSeenBonus (bool hasSeenBonus)
		{
			(playerData as GameData).hasSeenBonus = hasSeenBonus;
			(playerData as GameData).save ();
		}

		/// <summary>
		/// Only one level is gained per call and surplus score is dropped; with 1200 needed and
		/// 1500 held, the result is level plus one and score 0.
		/// </summary>
		public void levelUp ()
		{
			double requiredScore = LevelComponent.getLevelUpNeededScore (getLevel ());
			if (requiredScore <= getScore ())
			{
				(playerData as GameData).score = 0;
				addLevel (1);
			}
		}

		public string getDeviceId()
		{
			return (playerData as GameData).deviceId;
		}

		#endregion

		//facebook interface
		#region IFacebookData implementation

		public void setFacebookID (string fbid)
		{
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

		public void load ()
		{
			playerData.load ();
			facebookData.Load();
		}

		public void increaseEventCounter ()
		{
			(playerData as GameData).eventsCounter++;
			(playerData as GameData).save ();
		}

		public long getEventCounter ()
		{
			return (playerData as GameData).eventsCounter;
		}

		public string getLastPlayedVersion() 
		{
			return (playerData as GameData).lastPlayedAppVersion;
		}

		/// <summary>
		/// Marks the running app version as the last one the player has seen.
		/// </summary>
		public void hasSeenWhatsNew() 
		{
			(playerData as GameData).lastPlayedAppVersion = GameConfig.data.APP_VERSION;
			(playerData as GameData).save();
		}

		public void setNotificationState(bool notificationState)
		{
			(playerData as GameData).isNotificationOn = notificationState;
			(playerData as GameData).save();
		}

		public bool getNotificationState()
		{
			return (playerData as GameData).isNotificationOn;
		}

		public float musicVolume
		{
			get
			{
				return (playerData as GameData).musicVolume;
			}
			set
			{
				(playerData as GameData).musicVolume = Mathf.Clamp01(value);
				(playerData as GameData).save();
			}
		}

		public bool seenCollectIndic
		{
			get
			{
				return (playerData as GameData).seenCollectIndiciation; 
			}
			set
			{
				(playerData as GameData).seenCollectIndiciation = value;
				(playerData as GameData).save();
			}
		}

		public bool hasTakenCoinStoreBonus
		{
			get
			{
				return (playerData as GameData).hasTakenCoinStoreBonus;
			}
			set
			{
				(playerData as GameData).hasTakenCoinStoreBonus = value;
				(playerData as GameData).save();
			}
		}

		public float soundEffectVolume
		{
			get
			{
				return (playerData as GameData).soundEffectVolume;
			}

			set
			{
				(playerData as GameData).soundEffectVolume = Mathf.Clamp01(value);
				(playerData as GameData).save();
			}
		}

		public bool seenPremiumCoinsMachineIndication
		{
			get
			{
				return (playerData as GameData).seenPremiumMachineIndication;
			}
			set
			{
				(playerData as GameData).seenPremiumMachineIndication = value;
				(playerData as GameData).save();
			}
		}

		public bool seenPremiumCoinsSpinIndication
		{
			get
			{
				return (playerData as GameData).seenPremiumCoinsSpinIndication;
			}
			set
			{
				(playerData as GameData).seenPremiumCoinsSpinIndication = value;
				(playerData as GameData).save();
			}
		}

		#endregion
	}
}
