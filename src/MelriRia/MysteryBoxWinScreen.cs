using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The screen that shows a mystery-box win on a machine and calls back when it closes.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class MysteryBoxWinScreen : MonoBehaviour
	{
		public tk2dUIItem m_CloseButton;
		public tk2dTextMesh m_WinAmountLayer;

		/// <summary>
		/// Opens the machine's "MysteryBoxWinScreen" view under parent with the amount; onClose runs
		/// once the close button has closed it.
		/// </summary>
		public static void Construct(string machineTag, long amount, GameObject parent, Action onClose)
		{
			GameObject screenObject = Instantiate(ResourceManager.sharedManager.LoadPrefab("MysteryBoxWinScreen", machineTag));
			screenObject.transform.parent = parent.transform;
			MysteryBoxWinScreen screen = screenObject.GetComponent<MysteryBoxWinScreen>();
			screen.m_WinAmountLayer.text = Tools.getNumericFormatString(amount);
			screenObject.GetComponent<Screen>().onClose += (Screen closed) => onClose();
			screen.m_CloseButton.OnClick += screen.onCloseButtonClick;
		}

		void onCloseButtonClick()
		{
			m_CloseButton.OnClick -= onCloseButtonClick;
			GetComponent<Screen>().Close();
		}
	}
}
