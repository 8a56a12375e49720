using System;
using System.Collections.Generic;
using MelriRia.GUI;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The challenge trail's screen: balance, level, the collect button, the home button and the
	/// machine buttons on the trail with their lock and download state.
	/// </summary>
	public class BonanzaTrailGUI : AbstractLobbyGUI
	{
		public Action OnHomeButtonPressed;

		public tk2dUIItem homeButton;
		public tk2dTextMesh balanceText;
		public tk2dTextMesh levelLabel;
		public tk2dUIProgressBar levelProgress;
		public tk2dTextMesh levelProgressLabel;
		public SlotBonanzaLobbyCollectButton collectButton;
		public GameObject machineButtonsHost;
		public GameObject machineLockedPopupPrefab;

		private GUIBalanceComponent balanceComponent;
		private GUILevelComponent levelComponent;
		private TurboSlotsLobbyMachineButton[] machineButtons;
		private Dictionary<string, TurboSlotsLobbyMachineButton> machineButtonsByName = new Dictionary<string, TurboSlotsLobbyMachineButton>();

		void Awake()
		{
			balanceComponent = GUIBalanceComponent.Create(balanceText, gameObject);
			levelComponent = new GUILevelComponent(levelProgress, levelLabel, levelProgressLabel);

			// Every machine on the trail reports its presses by name to the lobby.
			machineButtons = machineButtonsHost.GetComponentsInChildren<TurboSlotsLobbyMachineButton>();
			foreach (TurboSlotsLobbyMachineButton button in machineButtons)
			{
				machineButtonsByName.Add(button.machineName, button);
				button.onMachinePress += (string name) => {
					OnMachinePress(name);
				};
			}
		}

		void Start()
		{
			homeButton.OnClick += onHomePress;
			collectButton.OnCollectPress += onCollectPress;
		}

		private void onHomePress()
		{
			OnHomeButtonPressed();
		}

		private void onCollectPress()
		{
			OnCollectPress();
		}

		public override void setStagesRequirements(List<StageRequirements> listOfRequirements)
		{
			foreach (TurboSlotsLobbyMachineButton button in machineButtons)
			{
				StageRequirements requirements = listOfRequirements.Find(reqs => reqs.stageName == button.machineName);
				if (requirements != null)
				{
					button.init(machineLockedPopupPrefab, getLockedString(requirements.requiredLevel, requirements.requiredBalance), requirements);
				}
			}
		}

		public override void setLevelProgress(int level, long progress)
		{
			levelComponent.setScore(progress, level);
		}

		public override void setLevel(int level)
		{
			levelComponent.setLevel(level);
		}

		/// <summary>
		/// Stages with no machine on the trail (the trail itself) are ignored, here and in the
		/// download calls below.
		/// </summary>
		public override void setStageLockState(string stageName, bool isLocked)
		{
			if (machineButtonsByName.ContainsKey(stageName))
			{
				machineButtonsByName[stageName].updateLockState(isLocked);
			}
		}

		public override void setCollectState(bool canCollect, string collectTimeString)
		{
			collectButton.Display(canCollect, collectTimeString);
			collectButton.setEnabled(canCollect);
		}

		public override void setCoinStoreCollectState(bool canCollect, string collectTimeString, bool hasTakenCoinStoreBonusBefore)
		{
			// The trail has no coin store collect indication to update.
		}

		public override void disableCoinStoreCollectIndication()
		{
			// The trail has no coin store collect indication to hide.
		}

		public override void setBalance(long balance)
		{
			balanceComponent.setBalance(balance, 1f);
		}

		public override void setBalance(long balance, float duration)
		{
			balanceComponent.setBalance(balance, duration);
		}

		public override void setBalanceImmediate(long balance)
		{
			balanceComponent.setImmediate(balance);
		}

		public override void shootCoinsAnimation()
		{
			// Twenty coins fly from the collect button to the balance over two seconds.
			Tools.ShootCoinsAt(collectButton.transform.position, balanceText.transform.position, 2f, 20, this);
		}

		public override void shootCoinsAnimationFromPosition(Vector3 shootingSourcePosition)
		{
			// The coins fly one unit in front of the source, level with the balance.
			Vector3 shootFromPosition = shootingSourcePosition - new Vector3(0, 0, 1);
			Vector3 shootToPosition = new Vector3(balanceText.transform.position.x, balanceText.transform.position.y, shootFromPosition.z);
			Tools.ShootCoinsAt(shootFromPosition, shootToPosition, 1f, 7, this);
		}

		public override void setStageDownloadProgress(string stageName, float progress)
		{
			if (machineButtonsByName.ContainsKey(stageName))
			{
				machineButtonsByName[stageName].setStageDownloadProgress(progress);
			}
		}

		public override void onStageDownloadCompleted(string stageName, bool downloadSucceeded, string resultString)
		{
			if (machineButtonsByName.ContainsKey(stageName))
			{
				machineButtonsByName[stageName].onStageDownloadCompleted(downloadSucceeded, resultString);
			}
		}

		public override void onStageDownloadStarted(string stageName)
		{
			// The button starts its download sequence.
			if (machineButtonsByName.ContainsKey(stageName))
			{
				machineButtonsByName[stageName].onStageDownloadStarted();
			}
		}

		public override void setStageDownloadStatus(string stageName, bool isDownloading)
		{
			if (machineButtonsByName.ContainsKey(stageName))
			{
				machineButtonsByName[stageName].setStageDownloadStatus(isDownloading);
			}
		}

		public override void runStageLaunchAnimationSequence(string stageName, Action onComplete)
		{
			// No launch animation: the stage opens at once.
			onComplete();
		}

		public override void runStageLockedAnimationSequence(string stageName, Action onComplete)
		{
			// No locked animation: the caller goes on at once.
			onComplete();
		}

		/// <summary>
		/// Turns the input of the home, collect and machine buttons on or off.
		/// </summary>
		public override void SetUIStatus(bool enabled)
		{
			homeButton.enabled = enabled;
			collectButton.button.enabled = enabled;
			foreach (TurboSlotsLobbyMachineButton button in machineButtons)
			{
				button.button.enabled = enabled;
			}
		}
	}
}
