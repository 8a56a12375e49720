using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class AssetBundleManager : MonoBehaviour
	{
		public class DownloadCompletionInfo
		{
			public string bundleName;
			public bool localDownload;
			public AssetBundleManager.DownloadCompletionResult result;
			public string stageName;
		}

		public enum DownloadCompletionResult
		{
			DownloadSucceeded,
			DownloadFailed
		}

		// UNNAMED in census
		public class LoadedAssetBundle
		{
			public AssetBundle bundle;
		}

		public enum eResult
		{
			SUCCESS
		}

		public static AssetBundleManager instance;

		public Dictionary<string, LoadedAssetBundle> loadedAssetBundles;

		public void DownloadAssetBundlesForStage(StageRequirements stageRequirements) { throw new NotImplementedException(); }
		public void DownloadAssetBundlesForStage(StageRequirements stageRequirements, Action<string, DownloadCompletionInfo> onCompletion) { throw new NotImplementedException(); }
		public void SetPlayer(Player player) { throw new NotImplementedException(); }
		public void UnloadAssetBundle(string text, string text2) { throw new NotImplementedException(); }
		public bool isAssetBundleLoaded(string text) { throw new NotImplementedException(); }
		public bool isStageCurrentlyLoading(StageRequirements stageRequirements) { throw new NotImplementedException(); }
		public bool isStagesAssetBundleLoaded(StageRequirements stageRequirements) { throw new NotImplementedException(); }
		public bool needToDownloadStage(StageRequirements stageRequirements) { throw new NotImplementedException(); }
		public void unloadOldStageAndKeepNewStage(StageRequirements stageRequirements, StageRequirements stageRequirements2) { throw new NotImplementedException(); }
	}
}
