using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class BonanzaTrailGUI : AbstractLobbyGUI
	{
		public Action OnHomeButtonPressed;

		public override void setStagesRequirements(List<StageRequirements> listOfRequirements) { throw new NotImplementedException(); }
		public override void setLevelProgress(int level, long progress) { throw new NotImplementedException(); }
		public override void setLevel(int level) { throw new NotImplementedException(); }
		public override void setStageLockState(string stageName, bool isLocked) { throw new NotImplementedException(); }
		public override void setCollectState(bool canCollect, string collectTimeString) { throw new NotImplementedException(); }
		public override void setCoinStoreCollectState(bool canCollect, string collectTimeString, bool hasTakenCoinStoreBonusBefore) { throw new NotImplementedException(); }
		public override void disableCoinStoreCollectIndication() { throw new NotImplementedException(); }
		public override void setBalance(long balance) { throw new NotImplementedException(); }
		public override void setBalance(long balance, float duration) { throw new NotImplementedException(); }
		public override void setBalanceImmediate(long balance) { throw new NotImplementedException(); }
		public override void shootCoinsAnimation() { throw new NotImplementedException(); }
		public override void shootCoinsAnimationFromPosition(Vector3 shootingSourcePosition) { throw new NotImplementedException(); }
		public override void setStageDownloadProgress(string stageName, float progress) { throw new NotImplementedException(); }
		public override void onStageDownloadCompleted(string stageName, bool downloadSucceeded, string resultString) { throw new NotImplementedException(); }
		public override void onStageDownloadStarted(string stageName) { throw new NotImplementedException(); }
		public override void setStageDownloadStatus(string stageName, bool isDownloading) { throw new NotImplementedException(); }
		public override void runStageLaunchAnimationSequence(string stageName, Action onComplete) { throw new NotImplementedException(); }
		public override void runStageLockedAnimationSequence(string stageName, Action onComplete) { throw new NotImplementedException(); }
		public override void SetUIStatus(bool enabled) { throw new NotImplementedException(); }
	}
}
