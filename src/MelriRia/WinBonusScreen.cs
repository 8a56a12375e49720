using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class WinBonusScreen : MonoBehaviour
	{
		public long BonusWin;
		public tk2dUIItem m_CloseButton;
		public Action onClosePressed;

		public static WinBonusScreen Create(string text, GameObject gameObject) { throw new NotImplementedException(); }
	}
}
