using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// A machine's button in the Panda slots lobby (PandaSlotsLobbyGUI): it reports presses, shows
	/// the machine's lock state and its stage download, and progressive machines follow the golden
	/// jackpot.
	/// </summary>
	public class PandaSlotsLobbyMachineButton : MonoBehaviour
	{
		public tk2dUIItem button;
		public bool hasProgressiveJackpots;
		public string machineName;
		public Action<long> onGoldenJackpotChanged;
		public Action<string> onMachinePress;
		public Behaviour stageDownloadLayer;

		public void SetMachineWithTheme(string machineConfigName, string imageSpriteName) { throw new NotImplementedException(); }
		public void init(string lockedString) { throw new NotImplementedException(); }
		public void onStageDownloadCompleted(bool downloadSucceeded, string resultString) { throw new NotImplementedException(); }
		public void onStageDownloadStarted() { throw new NotImplementedException(); }
		public void setButtonStatus(bool isEnabled) { throw new NotImplementedException(); }
		public void setStageDownloadProgress(float progress) { throw new NotImplementedException(); }
		public void setStageDownloadStatus(bool isDownloading) { throw new NotImplementedException(); }
		public void updateLockState(bool isLocked) { throw new NotImplementedException(); }
	}
}
