using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The lobby popup that tells the player a stage's download failed; its OK button closes it,
	/// and Show calls back when it closes.
	/// </summary>
	public class LobbyDownloadFailedPopup : MonoBehaviour, IDownloadFailedPopup
	{
		public tk2dUIItem okButton;

		private Action _onClose;

		public void Show(Action onClose)
		{
			_onClose = onClose;
			gameObject.SetActive(true);
			okButton.OnClick += close;
		}

		private void close()
		{
			okButton.OnClick -= close;
			Destroy(gameObject);
			if (_onClose != null)
			{
				_onClose();
			}
		}
	}
}
