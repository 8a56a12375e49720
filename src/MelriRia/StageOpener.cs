using System;

namespace MelriRia
{
	/// <summary>
	/// Opens a stage for the player: downloads its asset bundles first when it needs them, reporting
	/// start, progress and the result, then hands it to openStage; openStage replaces the current
	/// stage with it.
	/// </summary>
	public class StageOpener
	{
		private Action<string, bool, string> onDownloadCompleted;
		private Action<string> onDownloadStarted;
		private Action<string, float> onDownloadProgress;
		private Action<string> onOpenStage;
		private Func<AssetBundleManager.DownloadCompletionInfo, bool> shouldOpenAfterDownload;

		public StageOpener(Action<string, bool, string> onDownloadCompleted, Action<string> onDownloadStarted, Action<string, float> onDownloadProgress, Action<string> onOpenStage, Func<AssetBundleManager.DownloadCompletionInfo, bool> shouldOpenAfterDownload)
		{
			this.onDownloadCompleted = onDownloadCompleted;
			this.onDownloadStarted = onDownloadStarted;
			this.onDownloadProgress = onDownloadProgress;
			this.onOpenStage = onOpenStage;
			this.shouldOpenAfterDownload = shouldOpenAfterDownload;
		}

		public void startOpenStageRequest(string stageName, Player player)
		{
			StageRequirements requirements = GameConfig.data.getStageRequirements(stageName);
			if (requirements == null || !AssetBundleManager.instance.needToDownloadStage(requirements))
			{
				if (onOpenStage != null)
				{
					onOpenStage(stageName);
				}
				return;
			}

			if (onDownloadStarted != null)
			{
				onDownloadStarted(stageName);
			}
			AssetBundleManager.instance.DownloadAssetBundlesForStage(requirements, delegate (string bundleName, AssetBundleManager.DownloadCompletionInfo info) {
				bool succeeded = info.result == AssetBundleManager.DownloadCompletionResult.DownloadSucceeded;
				if (onDownloadCompleted != null)
				{
					onDownloadCompleted(stageName, succeeded, info.result.ToString());
				}
				if (succeeded && onOpenStage != null && (shouldOpenAfterDownload == null || shouldOpenAfterDownload(info)))
				{
					onOpenStage(stageName);
				}
			}, delegate (string downloadingStage, float progress) {
				if (onDownloadProgress != null)
				{
					onDownloadProgress(stageName, progress);
				}
			});
		}

		/// <summary>
		/// Replaces the current stage: through the loading screen when the game has a stage loader,
		/// directly otherwise.
		/// </summary>
		public void openStage(string stageName)
		{
			if (GameConfig.data.HAS_STAGE_LOADER)
			{
				LoadingManager.instance.LoadStage(GameConfig.data.FIRST_STAGE, stageName, StageOpenTriggerType.OpenedFromAnotherStage);
			}
			else
			{
				AppEnvironment.instance.ReplaceStageAsync(stageName, StageOpenTriggerType.OpenedFromAnotherStage, null);
			}
		}

		/// <summary>
		/// Stops reporting to the owner, whose stage is going away.
		/// </summary>
		public void Unsubscribe()
		{
			onDownloadCompleted = null;
			onDownloadStarted = null;
			onDownloadProgress = null;
			onOpenStage = null;
			shouldOpenAfterDownload = null;
		}
	}
}
