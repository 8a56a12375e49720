using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// A lobby's screen. It tells the Lobby what the player pressed through its actions, and shows
	/// what the Lobby hands it: balances, level, the stages' lock and download states, the collect
	/// state. The features a lobby may lack (premium coins, races, a featured machine, jackpots)
	/// show nothing by default.
	/// </summary>
	public abstract class AbstractLobbyGUI : MonoBehaviour
	{
		public Action<string> OnMachinePress;
		public Action OnOpenStore;
		public Action OnOpenPremiumStore;
		public Action OnFacebookPress;
		public Action OnCompetitionInfoPress;
		public Action OnCollectPress;
		public Action OnSettingsPress;
		public Action OnMoreGamesPress;
		public Action<string> OnChapterReplace;

		protected StageOpenTriggerType stageOpenTriggerType;

		private const string DAILY_BONUS_PREFAB = "DailyBonusOverlayGUI";

		public abstract void setStagesRequirements(List<StageRequirements> listOfRequirements);
		public abstract void setLevelProgress(int level, long progress);
		public abstract void setLevel(int level);
		public abstract void setStageLockState(string stageName, bool isLocked);
		public abstract void setCollectState(bool canCollect, string collectTimeString);
		public abstract void setCoinStoreCollectState(bool canCollect, string collectTimeString, bool hasTakenCoinStoreBonusBefore);
		public abstract void disableCoinStoreCollectIndication();
		public abstract void setBalance(long balance);
		public abstract void setBalance(long balance, float duration);
		public abstract void setBalanceImmediate(long balance);
		public abstract void shootCoinsAnimation();
		public abstract void shootCoinsAnimationFromPosition(Vector3 shootingSourcePosition);
		public abstract void setStageDownloadProgress(string stageName, float progress);
		public abstract void onStageDownloadCompleted(string stageName, bool downloadSucceeded, string resultString);
		public abstract void onStageDownloadStarted(string stageName);
		public abstract void setStageDownloadStatus(string stageName, bool isDownloading);
		public abstract void runStageLaunchAnimationSequence(string stageName, Action onComplete);
		public abstract void runStageLockedAnimationSequence(string stageName, Action onComplete);
		public abstract void SetUIStatus(bool enabled);

		public void setStageOpenTriggerType(StageOpenTriggerType openTriggerType)
		{
			stageOpenTriggerType = openTriggerType;
		}

		/// <summary>
		/// Shows the daily bonus screen for the player's run of consecutive days. The bonus is the
		/// hourly bonus of the player's level for each day of the run (day 3 at level 1: 3 x 500);
		/// its collect button credits it.
		/// </summary>
		public void OnShowDailyBonus(string resourceRequestTag, Player player)
		{
			int days = player.getConcurrentDaysPlayed();
			long bonus = (long)AppEnvironment.instance.getCollectAmountForLevel(player.getLevel()) * days;
			GameObject screen = Instantiate(ResourceManager.sharedManager.LoadPrefab(DAILY_BONUS_PREFAB, resourceRequestTag));
			screen.transform.parent = transform;
			screen.GetComponent<DailyBonusScreen>().Show(days, bonus, delegate {
				player.addBalance(bonus);
				setBalance(player.getBalance(), 2f);
				shootCoinsAnimation();
			});
		}

		public virtual void runStageEnterAnimationSequence(Action onCompletion)
		{
			if (onCompletion != null)
			{
				onCompletion();
			}
		}

		public virtual void runStageExitAnimationSequence(Action onCompletion)
		{
			if (onCompletion != null)
			{
				onCompletion();
			}
		}

		public virtual void setStagesButtonEnabledStatus(bool isEnabled)
		{
		}

		public virtual bool ShouldEnterStageAfterDownload(string stageName)
		{
			return true;
		}

		/// <summary>
		/// The text of a locked machine: the balance it needs, or else the level, then its level on a
		/// line of its own, e.g. "NEEDS 10,000 COINS\n LEVEL 5".
		/// </summary>
		protected virtual string getLockedString(int requiredLevel, long requiredBalance)
		{
			string balanceString = requiredBalance > 0 ? "NEEDS " + Tools.getNumericFormatString(requiredBalance) + " COINS" : "NEEDS LEVEL " + requiredLevel;
			return balanceString + "\n LEVEL " + requiredLevel;
		}

		public virtual void setFeaturedMachineByName(string machineName, Action onComplete)
		{
			if (onComplete != null)
			{
				onComplete();
			}
		}

		public virtual void SetActiveFacebookConnectIncenative(bool isActive)
		{
		}

		public virtual void setPremiumBalance(long balance)
		{
		}

		public virtual void setPremiumBalance(long balance, float duration)
		{
		}

		public virtual void setPremiumBalanceImmediate(long balance)
		{
		}

		public virtual void shootPremiumCoinsAnimationFromPosition(Vector3 shootingSourcePosition)
		{
		}

		public virtual void SetGoldJackpotText(long goldJackpot)
		{
		}

		public virtual void showBonusCollectIndiciation(string requestTag)
		{
		}

		public virtual void destroyBonusCollectIndiciation()
		{
		}

		public virtual void setCompetitionActive(bool active)
		{
		}

		public virtual void setCompetitionMachinesByName(string[] machines)
		{
		}

		public virtual void setCompetitionTimeLeft(string formattedTime)
		{
		}

		public virtual void clearCompetitionIndications()
		{
		}
	}
}
