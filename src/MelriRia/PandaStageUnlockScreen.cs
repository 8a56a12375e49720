using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The Panda screen announcing a newly unlocked stage: the machine's image, its play button
	/// with the download bar, and closeButton (AIPlayer presses it).
	/// </summary>
	public class PandaStageUnlockScreen : AbstarctStageUnlockScreen
	{
		public GameObject closeButton;
		public tk2dSprite machineImage;
		public tk2dUIProgressBar downloadProgress;

		public override void Construct(string stageName, Player player, System.Action onClose)
		{
			base.Construct(stageName, player, onClose);
			machineImage.SetSprite(stageName + "_Image");
			downloadProgress.gameObject.SetActive(false);
			closeButton.GetComponent<tk2dUIItem>().OnClick += CloseScreen;
		}

		public override void onStageDownloadStarted(string stageName)
		{
			downloadProgress.Value = 0f;
			downloadProgress.gameObject.SetActive(true);
		}

		public override void setStageDownloadProgress(string stageName, float progress)
		{
			downloadProgress.Value = progress;
		}

		public override void onStageDownloadCompleted(string stageName, bool downloadSucceeded, string downloadInfo)
		{
			downloadProgress.gameObject.SetActive(false);
			if (!downloadSucceeded)
			{
				Reset();
			}
		}
	}
}
