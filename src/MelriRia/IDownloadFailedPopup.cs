using System;

namespace MelriRia
{
	/// <summary>
	/// The lobby popup that tells the player a download failed; Show calls back when it closes.
	/// </summary>
	public interface IDownloadFailedPopup
	{
		void Show(Action onClose);
	}
}
