using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public abstract class AbstarctStageUnlockScreen : MonoBehaviour
	{
		public bool CanChangeStage;
		public Action<string, Player> OnMachinePress;

		public virtual void CloseScreen() { throw new NotImplementedException(); }
		public virtual void Construct(string text, Player player, Action callback) { throw new NotImplementedException(); }
		public virtual void Reset() { throw new NotImplementedException(); }
		public virtual void onStageDownloadCompleted(string text, bool flag, string text2) { throw new NotImplementedException(); }
		public virtual void onStageDownloadStarted(string text) { throw new NotImplementedException(); }
		public virtual void setStageDownloadProgress(string text, float value) { throw new NotImplementedException(); }
	}
}
