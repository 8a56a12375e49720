using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The screen that shows a bonus win (BonusWin) in a machine; onClosePressed runs when the
	/// player closes it with m_CloseButton.
	/// </summary>
	public class WinBonusScreen : MonoBehaviour
	{
		public long BonusWin;
		public tk2dUIItem m_CloseButton;
		public Action onClosePressed;

		public static WinBonusScreen Create(string machineTag, GameObject parent) { throw new NotImplementedException(); }
	}
}
