using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Sits on a bet label's text mesh: shows the text in disabledColor while the balance cannot
	/// cover the stake, and in the colour it was laid out with otherwise.
	/// </summary>
	public class BetLabelFontChanger : MonoBehaviour, ILabelFontChanger
	{
		public Color disabledColor = Color.grey;

		private tk2dTextMesh label;
		private Color enabledColor;

		void Awake()
		{
			label = GetComponent<tk2dTextMesh>();
			enabledColor = label.color;
		}

		public void ChangeColorToDisabledBet()
		{
			label.color = disabledColor;
		}

		public void RevertColorToEnabledBet()
		{
			label.color = enabledColor;
		}
	}
}
