using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The big-win screen: it shows the won amount and the title of its tier (big, mega or ultra),
	/// and m_CloseButton closes it (AIPlayer presses it).
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class WinBigScreen : MonoBehaviour, IBigWinScreen
	{
		public tk2dUIItem m_CloseButton;
		public tk2dTextMesh m_WinAmountLabel;
		public GameObject bigWinTitle;
		public GameObject megaWinTitle;
		public GameObject ultraWinTitle;

		private Action m_onClose;

		public void Construct(BIG_WIN_TYPE bigWinType, long winAmount)
		{
			m_WinAmountLabel.text = Tools.getNumericFormatString(winAmount);
			bigWinTitle.SetActive(bigWinType == BIG_WIN_TYPE.BIG_WIN);
			megaWinTitle.SetActive(bigWinType == BIG_WIN_TYPE.MEGA_WIN);
			ultraWinTitle.SetActive(bigWinType == BIG_WIN_TYPE.ULTRA_WIN);
		}

		public void Show(Action onClose)
		{
			m_onClose = onClose;
			gameObject.SetActive(true);
			m_CloseButton.OnClick += onClosePressed;
		}

		/// <summary>
		/// A second press while the screen closes does nothing.
		/// </summary>
		private void onClosePressed()
		{
			m_CloseButton.OnClick -= onClosePressed;
			GetComponent<Screen>().Close(() => { m_onClose(); });
		}
	}
}
