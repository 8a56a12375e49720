using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The screen that shows a bonus win (BonusWin) in a machine; onClosePressed runs when the
	/// player closes it with m_CloseButton.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class WinBonusScreen : MonoBehaviour
	{
		public long BonusWin;
		public tk2dUIItem m_CloseButton;
		public tk2dTextMesh m_WinAmountLayer;
		public Action onClosePressed;

		/// <summary>
		/// Opens the machine's "WinBonusScreen" view under parent; the caller sets BonusWin and
		/// onClosePressed before its first frame.
		/// </summary>
		public static WinBonusScreen Create(string machineTag, GameObject parent)
		{
			GameObject screenObject = Instantiate(ResourceManager.sharedManager.LoadPrefab("WinBonusScreen", machineTag));
			screenObject.transform.parent = parent.transform;
			return screenObject.GetComponent<WinBonusScreen>();
		}

		void Start()
		{
			m_WinAmountLayer.text = Tools.getNumericFormatString(BonusWin);
			GetComponent<Screen>().onClose += (Screen closed) => { if (onClosePressed != null) onClosePressed(); };
			m_CloseButton.OnClick += onCloseButtonClick;
		}

		/// <summary>
		/// onClosePressed runs once the screen has closed.
		/// </summary>
		void onCloseButtonClick()
		{
			m_CloseButton.OnClick -= onCloseButtonClick;
			GetComponent<Screen>().Close();
		}
	}
}
