using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class StageOpener
	{
		public StageOpener(Action<string, bool, string> callback, Action<string> callback2, Action<string, float> callback3, Action<string> callback4, Func<AssetBundleManager.DownloadCompletionInfo, bool> callback5) { throw new NotImplementedException(); }

		public void Unsubscribe() { throw new NotImplementedException(); }
		public void openStage(string text) { throw new NotImplementedException(); }
		public void startOpenStageRequest(string text, Player player) { throw new NotImplementedException(); }
	}
}
