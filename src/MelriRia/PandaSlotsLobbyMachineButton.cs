using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class PandaSlotsLobbyMachineButton : MonoBehaviour
	{
		public tk2dUIItem button;
		public bool hasProgressiveJackpots;
		public string machineName;
		public Action<long> onGoldenJackpotChanged;
		public Action<string> onMachinePress;
		public Behaviour stageDownloadLayer;

		public void SetMachineWithTheme(string text, string text2) { throw new NotImplementedException(); }
		public void init(string text) { throw new NotImplementedException(); }
		public void onStageDownloadCompleted(bool flag, string text) { throw new NotImplementedException(); }
		public void onStageDownloadStarted() { throw new NotImplementedException(); }
		public void setButtonStatus(bool flag) { throw new NotImplementedException(); }
		public void setStageDownloadProgress(float value) { throw new NotImplementedException(); }
		public void setStageDownloadStatus(bool flag) { throw new NotImplementedException(); }
		public void updateLockState(bool flag) { throw new NotImplementedException(); }
	}
}
