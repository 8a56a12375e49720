using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class LobbyDownloadFailedPopup : MonoBehaviour
	{
		public void Show(Action callback) { throw new NotImplementedException(); }
	}
}
