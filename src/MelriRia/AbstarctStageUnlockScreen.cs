using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Base of the screen that StageUnlock drives: it offers a newly unlocked stage, reports a
	/// press on a machine through OnMachinePress and shows the stage's download progress.
	/// </summary>
	public abstract class AbstarctStageUnlockScreen : MonoBehaviour
	{
		public bool CanChangeStage;
		public Action<string, Player> OnMachinePress;

		public virtual void CloseScreen() { throw new NotImplementedException(); }
		public virtual void Construct(string stageName, Player player, Action onClose) { throw new NotImplementedException(); }
		public virtual void Reset() { throw new NotImplementedException(); }
		public virtual void onStageDownloadCompleted(string stageName, bool downloadSucceeded, string downloadInfo) { throw new NotImplementedException(); }
		public virtual void onStageDownloadStarted(string stageName) { throw new NotImplementedException(); }
		public virtual void setStageDownloadProgress(string stageName, float progress) { throw new NotImplementedException(); }
	}
}
