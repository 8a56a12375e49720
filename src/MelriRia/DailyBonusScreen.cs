using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The daily bonus screen (view "DailyBonusOverlayGUI"): the day of the player's run of
	/// consecutive days and its bonus, with a button that collects it and closes the screen.
	/// </summary>
	public class DailyBonusScreen : MonoBehaviour
	{
		public GameObject dayTextObject;
		public GameObject bonusTextObject;
		public tk2dUIItem collectButton;

		public void Show(int day, long bonus, Action onCollect)
		{
			((ITextComponent)dayTextObject.GetComponent(typeof(ITextComponent))).text = day.ToString();
			((ITextComponent)bonusTextObject.GetComponent(typeof(ITextComponent))).text = Tools.getNumericFormatString(bonus);
			collectButton.OnClick += delegate {
				collectButton.enabled = false;
				onCollect();
				Destroy(gameObject);
			};
		}
	}
}
