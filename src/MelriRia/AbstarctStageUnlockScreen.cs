using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Base of the screen that StageUnlock drives: it offers a newly unlocked stage, reports a
	/// press on its play button through OnMachinePress, shows the stage's download progress, and
	/// closes through its Screen.
	/// </summary>
	public abstract class AbstarctStageUnlockScreen : MonoBehaviour
	{
		public bool CanChangeStage;
		public Action<string, Player> OnMachinePress;
		public tk2dUIItem playButton;

		protected string stageName;
		protected Player player;
		private Action onClose;

		/// <summary>
		/// Shows the stage; its play button asks to open it, once until Reset.
		/// </summary>
		public virtual void Construct(string stageName, Player player, Action onClose)
		{
			this.stageName = stageName;
			this.player = player;
			this.onClose = onClose;
			CanChangeStage = true;
			playButton.OnClick += onPlayPress;
		}

		private void onPlayPress()
		{
			playButton.enabled = false;
			if (OnMachinePress != null)
			{
				OnMachinePress(stageName, player);
			}
		}

		public virtual void CloseScreen()
		{
			CanChangeStage = false;
			GetComponent<Screen>().Close(onClose);
		}

		/// <summary>
		/// Offers the stage again, after the player chose to stay.
		/// </summary>
		public virtual void Reset()
		{
			CanChangeStage = true;
			playButton.enabled = true;
		}

		public abstract void onStageDownloadCompleted(string stageName, bool downloadSucceeded, string downloadInfo);
		public abstract void onStageDownloadStarted(string stageName);
		public abstract void setStageDownloadProgress(string stageName, float progress);
	}
}
