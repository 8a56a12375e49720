using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The machine's spin button: it starts a spin at the chosen speed, offers and stops auto
	/// spin, and shows a text while the reels turn.
	/// </summary>
	public class SpinButton : MonoBehaviour
	{
		public tk2dUIItem UIButton;
		public GameObject btn_quick;
		public Action onAutoSpin;
		public Action onShowAutoSpin;
		public Action<SPIN_SPEED_SETTINGS> onSpin;
		public Action onStopAutoSpin;
		public Action<SPIN_SPEED_SETTINGS> spinSpeedChanged;
		public Action stopAutoSpin;

		public void SetButtonText(string buttonText) { throw new NotImplementedException(); }
		public void ShowAutoSpin() { throw new NotImplementedException(); }
		public void StopAutoSpin() { throw new NotImplementedException(); }
		public SPIN_SPEED_SETTINGS getChosenSpinSpeed() { throw new NotImplementedException(); }
		public void onSpinPressedOutsideThisButton() { throw new NotImplementedException(); }
		public void updateTextualPositions() { throw new NotImplementedException(); }
	}
}
