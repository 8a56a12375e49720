using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// A machine's button in the Panda slots lobby (PandaSlotsLobbyGUI): it reports presses, shows
	/// the machine's lock state and its stage download, and progressive machines follow the golden
	/// jackpot. As a page of the race's swipe container it holds the slideshow while its stage
	/// downloads.
	/// </summary>
	public class PandaSlotsLobbyMachineButton : MonoBehaviour, ISwipeableAnimationObject
	{
		private const float LOCK_SHAKE_DURATION = 0.5f;

		public tk2dUIItem button;
		public bool hasProgressiveJackpots;
		public string machineName;
		public Action<string> onMachinePress;
		public SlotMachineCasinoLobbyStageDownload stageDownloadLayer;

		//The lock shown over a locked machine, and its text telling what unlocks it
		public GameObject lockObject;
		public GameObject lockedTextObject;

		//The machine's picture
		public tk2dSprite machineImage;

		//The golden jackpot of a progressive machine
		public GameObject jackpotTextObject;

		private bool _isLocked;

		void Awake()
		{
			button.OnClick += onButtonPress;
		}

		void OnDestroy()
		{
			button.OnClick -= onButtonPress;
		}

		/// <summary>
		/// A locked machine shakes its lock; an open one reports the press with its name.
		/// </summary>
		private void onButtonPress()
		{
			if (_isLocked)
			{
				GoTweenConfig shakeConfig = new GoTweenConfig();
				shakeConfig.addTweenProperty(new ShakeTweenProperty(new Vector3(7.5f, 7.5f, 0), GoShakeType.Position, 1, true));
				Go.addTween(new GoTween(lockObject.transform, LOCK_SHAKE_DURATION, shakeConfig));
			}
			else
			{
				onMachinePress(machineName);
			}
		}

		public void SetMachineWithTheme(string machineConfigName, string imageSpriteName)
		{
			machineName = machineConfigName;
			machineImage.SetSprite(imageSpriteName);
		}

		public void init(string lockedString)
		{
			((ITextComponent)lockedTextObject.GetComponent(typeof(ITextComponent))).text = lockedString;
		}

		public void updateLockState(bool isLocked)
		{
			_isLocked = isLocked;
			lockObject.SetActive(isLocked);
		}

		public void setButtonStatus(bool isEnabled)
		{
			button.enabled = isEnabled;
		}

		public void onGoldenJackpotChanged(long goldJackpot)
		{
			((ITextComponent)jackpotTextObject.GetComponent(typeof(ITextComponent))).text = Tools.getNumericFormatString(goldJackpot);
		}

		/// <summary>
		/// Input is blocked while the download runs, and the download layer shows its progress.
		/// </summary>
		public void onStageDownloadStarted()
		{
			button.enabled = false;
			stageDownloadLayer.StartDownloadSequence();
		}

		public bool canBeSkipped()
		{
			return button.enabled;
		}

		public void setStageDownloadProgress(float progress)
		{
			stageDownloadLayer.SetProgress(progress);
		}

		/// <summary>
		/// Input comes back and the download layer leaves, whether or not the download succeeded.
		/// </summary>
		public void onStageDownloadCompleted(bool downloadSucceeded, string resultString)
		{
			button.enabled = true;
			stageDownloadLayer.FinishDownloadSequence();
		}

		/// <summary>
		/// Only a download in progress is acted on (the lobby restores it on entering); false leaves
		/// the button as it is.
		/// </summary>
		public void setStageDownloadStatus(bool isDownloading)
		{
			if (isDownloading)
			{
				onStageDownloadStarted();
			}
		}
	}
}
