/*
 * Loads stages' asset bundles from the game server and keeps them by name. A stage download runs
 * as a coroutine that walks the stage's missing bundles in order. For each bundle it joins the
 * running download if there is one, or starts one, and then waits for its completion. The
 * downloads dictionary holds each running download, which lets several stages share one download
 * and lets isStageCurrentlyLoading answer. Finished bundles go into loadedAssetBundles, and
 * unloadOldStageAndKeepNewStage later removes those the next stage does not need.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Keeps the asset bundles that stages load from. A stage's required bundles that are not
	/// loaded yet are downloaded from the game server (BUNDLES_ROUTE + name), one download per
	/// bundle however many stages wait for it; a stage with no missing bundle counts as downloaded
	/// locally at once.
	/// </summary>
	public class AssetBundleManager : MonoBehaviour
	{
		/// <summary>
		/// Passed to a stage's completion callback; stageName is filled in just before the callback
		/// runs.
		/// </summary>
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

		public const string BUNDLES_ROUTE = "bundles/";

		private static AssetBundleManager _instance;

		/// <summary>
		/// Keyed by bundle name; an entry lives only while its download runs and is removed before
		/// the result is reported.
		/// </summary>
		private Dictionary<string, AssetBundleDownloadProcess> downloads = new Dictionary<string, AssetBundleDownloadProcess>();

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
			// A stage with no required bundles counts as loaded, because TrueForAll is true on an
			// empty list.
			return requirements.getRequiredAssetBundles().TrueForAll(isAssetBundleLoaded);
		}

		public bool needToDownloadStage(StageRequirements requirements)
		{
			return !isStagesAssetBundleLoaded(requirements);
		}

		public bool isStageCurrentlyLoading(StageRequirements requirements)
		{
			// True when any required bundle is still downloading, whichever stage started it.
			return requirements.getRequiredAssetBundles().Exists(downloads.ContainsKey);
		}

		public void DownloadAssetBundlesForStage(StageRequirements requirements)
		{
			DownloadAssetBundlesForStage(requirements, null);
		}

		public void DownloadAssetBundlesForStage(StageRequirements requirements, Action<string, DownloadCompletionInfo> onCompletion)
		{
			DownloadAssetBundlesForStage(requirements, onCompletion, null);
		}

		/// <summary>
		/// Downloads the stage's missing bundles one after the other; onProgress gets the share of
		/// them done (0 to 1). The completion names the stage; a failed bundle ends the stage's
		/// download at once.
		/// </summary>
		public void DownloadAssetBundlesForStage(StageRequirements requirements, Action<string, DownloadCompletionInfo> onCompletion, Action<string, float> onProgress)
		{
			StartCoroutine(downloadStage(requirements, onCompletion, onProgress));
		}

		private IEnumerator downloadStage(StageRequirements requirements, Action<string, DownloadCompletionInfo> onCompletion, Action<string, float> onProgress)
		{
			// The missing list is fixed when the download starts; bundles that load later are
			// skipped inside the loop.
			List<string> missing = requirements.getRequiredAssetBundles().FindAll(bundleName => !isAssetBundleLoaded(bundleName));
			// Starts as a success, so a stage with nothing missing completes in the first
			// coroutine step with this info.
			DownloadCompletionInfo info = new DownloadCompletionInfo { bundleName = requirements.stageName, localDownload = true, result = DownloadCompletionResult.DownloadSucceeded };
			// A failure result ends the loop, and the remaining bundles are not requested.
			for (int i = 0; i < missing.Count && info.result == DownloadCompletionResult.DownloadSucceeded; i++)
			{
				// Another stage's download may have finished this bundle meanwhile.
				if (isAssetBundleLoaded(missing[i]))
				{
					continue;
				}
				// A copy of i for the closure; example: with 4 missing bundles and the second at
				// half progress, the stage reports (1 + 0.5) / 4 = 0.375.
				int bundlesDone = i;
				DownloadCompletionInfo bundleInfo = null;
				Action<string, float> progress = delegate (string bundleName, float bundleProgress) {
					if (onProgress != null)
					{
						onProgress(requirements.stageName, (bundlesDone + bundleProgress) / missing.Count);
					}
				};
				Action<string, DownloadCompletionInfo> completion = delegate (string bundleName, DownloadCompletionInfo result) {
					bundleInfo = result;
				};
				AssetBundleDownloadProcess process;
				// Joining a running download only adds handlers; a new coroutine starts only for a
				// new download.
				bool isNewDownload = !downloads.TryGetValue(missing[i], out process);
				if (isNewDownload)
				{
					process = new AssetBundleDownloadProcess(missing[i]);
					downloads[missing[i]] = process;
				}
				process.AddHolderKey(requirements.stageName);
				process.reportProgress += progress;
				process.OnDownloadComplete += completion;
				if (isNewDownload)
				{
					StartCoroutine(download(process));
				}
				// Polls once a frame until the completion handler stores the bundle's result.
				while (bundleInfo == null)
				{
					yield return null;
				}
				// Unsubscribing keeps this stage's closures off the shared process.
				process.reportProgress -= progress;
				process.OnDownloadComplete -= completion;
				info = bundleInfo;
			}
			info.stageName = requirements.stageName;
			if (onCompletion != null)
			{
				// The first argument is the info's bundleName, which is the stage name unless a
				// bundle result replaced the info.
				onCompletion(info.bundleName, info);
			}
		}

		private IEnumerator download(AssetBundleDownloadProcess process)
		{
			WWW request = new WWW(GameConfig.data.SERVER_URL + BUNDLES_ROUTE + process.assetBundleName);
			while (!request.isDone)
			{
				process.setProgress(request.progress);
				yield return null;
			}
			// Removed before reporting, so waiting stages no longer see this bundle as in flight.
			downloads.Remove(process.assetBundleName);
			// Either a request error or a response that is not a bundle leads to failure.
			AssetBundle bundle = request.error == null ? request.assetBundle : null;
			if (bundle == null)
			{
				LogManager.sharedManager.LogError("[AssetBundleManager] " + process.assetBundleName + ": " + request.error);
				process.reportFailure(false);
				yield break;
			}
			loadedAssetBundles[process.assetBundleName] = new LoadedAssetBundle { bundle = bundle };
			process.setProgress(1f);
			process.reportSuccess(false);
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
				// With no new stage, every bundle of the old stage is unloaded.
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
				// Unload(false) frees the bundle but keeps objects already loaded from it.
				loaded.bundle.Unload(false);
				loadedAssetBundles.Remove(bundleName);
			}
		}
	}
}
