using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Shows the loading screen of the current stage (its resources come under the stage's request
	/// tag) while something loads, and loads stages behind it.
	/// </summary>
	public class LoadingManager
	{
		private const string LOADING_SCREEN_PREFAB_NAME = "LoadingScreen";

		private static readonly LoadingManager _instance = new LoadingManager();

		private string resourceRequestTag = string.Empty;
		private LoadingScreen loadingScreen;

		public static LoadingManager instance
		{
			get { return _instance; }
		}

		public static LoadingManager sharedManager()
		{
			return _instance;
		}

		public void setResourceRequestTag(string resourceRequestTag)
		{
			this.resourceRequestTag = resourceRequestTag;
		}

		/// <summary>
		/// Shows the loading screen with the text; it closes by itself after the timeout.
		/// </summary>
		public void startLoading(float timeout, string text)
		{
			stopLoading();
			GameObject prefab = ResourceManager.sharedManager.LoadPrefab(LOADING_SCREEN_PREFAB_NAME, resourceRequestTag);
			loadingScreen = Object.Instantiate(prefab).GetComponent<LoadingScreen>();
			loadingScreen.timeout = timeout;
			loadingScreen.LoadingText = text;
			loadingScreen.onTimeout += delegate {
				loadingScreen = null;
			};
		}

		public void stopLoading()
		{
			if (loadingScreen != null)
			{
				loadingScreen.GetComponent<Screen>().Close();
			}
			loadingScreen = null;
		}

		/// <summary>
		/// Replaces the current stage with the named one (the fallback when no name is given)
		/// behind the loading screen.
		/// </summary>
		public void LoadStage(string fallbackStageName, string stageName, StageOpenTriggerType openTriggerType)
		{
			startLoading(LoadingScreen.DEFAULT_TIMEOUT, LoadingScreen.DEFAULT_LOADING_TEXT);
			AppEnvironment.instance.ReplaceStageAsync(string.IsNullOrEmpty(stageName) ? fallbackStageName : stageName, openTriggerType, stopLoading);
		}
	}
}
