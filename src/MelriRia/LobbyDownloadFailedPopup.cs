using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The lobby popup that tells the player a stage's download failed; Show calls back when it closes.
	/// </summary>
	public class LobbyDownloadFailedPopup : MonoBehaviour, IDownloadFailedPopup
	{
		public void Show(Action onClose) { throw new NotImplementedException(); }
	}
}
