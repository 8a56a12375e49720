using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public abstract class AbstractLobbyGUI : MonoBehaviour
	{
		public Action<string> OnChapterReplace;
		public Action OnCollectPress;
		public Action OnCompetitionInfoPress;
		public Action OnFacebookPress;
		public Action<string> OnMachinePress;
		public Action OnMoreGamesPress;
		public Action OnOpenPremiumStore;
		public Action OnOpenStore;
		public Action OnSettingsPress;

		public virtual void OnShowDailyBonus(string text, Player player) { throw new NotImplementedException(); }
		public virtual void SetActiveFacebookConnectIncenative(bool flag) { throw new NotImplementedException(); }
		public virtual void SetGoldJackpotText(long amount) { throw new NotImplementedException(); }
		public virtual void SetUIStatus(bool flag) { throw new NotImplementedException(); }
		public virtual bool ShouldEnterStageAfterDownload(string text) { throw new NotImplementedException(); }
		public virtual void clearCompetitionIndications() { throw new NotImplementedException(); }
		public virtual void destroyBonusCollectIndiciation() { throw new NotImplementedException(); }
		public virtual void disableCoinStoreCollectIndication() { throw new NotImplementedException(); }
		protected virtual string getLockedString(int number, long amount) { throw new NotImplementedException(); }
		public virtual void onStageDownloadCompleted(string text, bool flag, string text2) { throw new NotImplementedException(); }
		public virtual void onStageDownloadStarted(string text) { throw new NotImplementedException(); }
		public virtual void runStageEnterAnimationSequence(Action callback) { throw new NotImplementedException(); }
		public virtual void runStageExitAnimationSequence(Action callback) { throw new NotImplementedException(); }
		public virtual void runStageLaunchAnimationSequence(string text, Action callback) { throw new NotImplementedException(); }
		public virtual void runStageLockedAnimationSequence(string text, Action callback) { throw new NotImplementedException(); }
		public virtual void setBalance(long amount) { throw new NotImplementedException(); }
		public virtual void setBalance(long amount, float value) { throw new NotImplementedException(); }
		public virtual void setBalanceImmediate(long amount) { throw new NotImplementedException(); }
		public virtual void setCoinStoreCollectState(bool flag, string text, bool flag2) { throw new NotImplementedException(); }
		public virtual void setCollectState(bool flag, string text) { throw new NotImplementedException(); }
		public virtual void setCompetitionActive(bool flag) { throw new NotImplementedException(); }
		public virtual void setCompetitionMachinesByName(string[] strings) { throw new NotImplementedException(); }
		public virtual void setCompetitionTimeLeft(string text) { throw new NotImplementedException(); }
		public virtual void setFeaturedMachineByName(string text, Action callback) { throw new NotImplementedException(); }
		public virtual void setLevel(int number) { throw new NotImplementedException(); }
		public virtual void setLevelProgress(int number, long amount) { throw new NotImplementedException(); }
		public virtual void setPremiumBalance(long amount) { throw new NotImplementedException(); }
		public virtual void setPremiumBalance(long amount, float value) { throw new NotImplementedException(); }
		public virtual void setPremiumBalanceImmediate(long amount) { throw new NotImplementedException(); }
		public virtual void setStageDownloadProgress(string text, float value) { throw new NotImplementedException(); }
		public virtual void setStageDownloadStatus(string text, bool flag) { throw new NotImplementedException(); }
		public virtual void setStageLockState(string text, bool flag) { throw new NotImplementedException(); }
		public virtual void setStageOpenTriggerType(StageOpenTriggerType stageOpenTriggerType) { throw new NotImplementedException(); }
		public virtual void setStagesButtonEnabledStatus(bool flag) { throw new NotImplementedException(); }
		public virtual void setStagesRequirements(List<StageRequirements> list) { throw new NotImplementedException(); }
		public virtual void shootCoinsAnimation() { throw new NotImplementedException(); }
		public virtual void shootCoinsAnimationFromPosition(Vector3 position) { throw new NotImplementedException(); }
		public virtual void shootPremiumCoinsAnimationFromPosition(Vector3 position) { throw new NotImplementedException(); }
		public virtual void showBonusCollectIndiciation(string text) { throw new NotImplementedException(); }
	}
}
