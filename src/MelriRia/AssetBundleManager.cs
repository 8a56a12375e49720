using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Keeps the asset bundles that stages load from. Every stage of this game ships with the app,
	/// so no stage requires a bundle and nothing is ever downloaded: a stage with no missing bundle
	/// counts as downloaded locally at once.
	/// </summary>
	public class AssetBundleManager : MonoBehaviour
	{
		public class DownloadCompletionInfo
		{
			public string bundleName;
			public string stageName;
			public bool localDownload;
			public DownloadCompletionResult result;
		}

		public enum DownloadCompletionResult
		{
			DownloadSucceeded,
			DownloadFailed
		}

		public class LoadedAssetBundle
		{
			public AssetBundle bundle;
		}

		private static AssetBundleManager _instance;

		public Dictionary<string, LoadedAssetBundle> loadedAssetBundles = new Dictionary<string, LoadedAssetBundle>();

		private Player player;

		public static AssetBundleManager instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new GameObject("AssetBundleManager").AddComponent<AssetBundleManager>();
				}
				return _instance;
			}
		}

		public void SetPlayer(Player player)
		{
			this.player = player;
		}

		public bool isAssetBundleLoaded(string bundleName)
		{
			return loadedAssetBundles.ContainsKey(bundleName);
		}

		public bool isStagesAssetBundleLoaded(StageRequirements requirements)
		{
			return requirements.getRequiredAssetBundles().TrueForAll(isAssetBundleLoaded);
		}

		public bool needToDownloadStage(StageRequirements requirements)
		{
			return !isStagesAssetBundleLoaded(requirements);
		}

		/// <summary>
		/// Nothing is ever downloaded, so no stage is loading.
		/// </summary>
		public bool isStageCurrentlyLoading(StageRequirements requirements)
		{
			return false;
		}

		public void DownloadAssetBundlesForStage(StageRequirements requirements)
		{
			DownloadAssetBundlesForStage(requirements, null);
		}

		public void DownloadAssetBundlesForStage(StageRequirements requirements, Action<string, DownloadCompletionInfo> onCompletion)
		{
			if (needToDownloadStage(requirements))
			{
				throw new NotImplementedException();
			}
			DownloadCompletionInfo info = new DownloadCompletionInfo { stageName = requirements.stageName, bundleName = requirements.stageName, localDownload = true, result = DownloadCompletionResult.DownloadSucceeded };
			if (onCompletion != null)
			{
				onCompletion(info.bundleName, info);
			}
		}

		/// <summary>
		/// Unloads the bundles of the old stage that the new stage does not also need.
		/// </summary>
		public void unloadOldStageAndKeepNewStage(StageRequirements oldStage, StageRequirements newStage)
		{
			if (oldStage == null)
			{
				return;
			}
			foreach (string bundleName in oldStage.getRequiredAssetBundles())
			{
				if (newStage == null || !newStage.getRequiredAssetBundles().Contains(bundleName))
				{
					UnloadAssetBundle(bundleName, oldStage.stageName);
				}
			}
		}

		public void UnloadAssetBundle(string bundleName, string holder)
		{
			LoadedAssetBundle loaded;
			if (loadedAssetBundles.TryGetValue(bundleName, out loaded))
			{
				loaded.bundle.Unload(false);
				loadedAssetBundles.Remove(bundleName);
			}
		}
	}
}
