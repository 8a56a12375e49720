using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The machine's spin button: it starts a spin at the chosen speed, offers and stops auto
	/// spin, and shows a text while the reels turn. The quick button (btn_quick) switches the
	/// chosen speed between default and quick. The auto spin button (optional) starts auto spin and,
	/// while it is on, ends it, as a press on this button does; its tick shows whether it is on.
	/// </summary>
	public class SpinButton : MonoBehaviour
	{
		public tk2dUIItem UIButton;
		public GameObject btn_quick;
		public AutoSpinButton autoSpinButton;
		public Action onAutoSpin;
		public Action onShowAutoSpin;
		public Action<SPIN_SPEED_SETTINGS> onSpin;
		public Action onStopAutoSpin;
		public Action<SPIN_SPEED_SETTINGS> spinSpeedChanged;
		public Action stopAutoSpin;

		private SPIN_SPEED_SETTINGS chosenSpinSpeed = SPIN_SPEED_SETTINGS.DEFAULT;
		private bool isAutoSpinShown;

		protected virtual void Start()
		{
			UIButton.OnClick += onSpinPressed;
			if (btn_quick != null)
			{
				btn_quick.GetComponent<tk2dUIItem>().OnClick += onQuickPressed;
			}
			if (autoSpinButton != null)
			{
				autoSpinButton.onPress += onAutoSpinPressed;
			}
		}

		/// <summary>
		/// While auto spin is shown a press ends it; otherwise it spins at the chosen speed.
		/// </summary>
		private void onSpinPressed()
		{
			if (isAutoSpinShown)
			{
				stopAutoSpin();
				return;
			}
			onSpin(chosenSpinSpeed);
		}

		private void onAutoSpinPressed()
		{
			if (isAutoSpinShown)
			{
				stopAutoSpin();
				return;
			}
			onAutoSpin();
		}

		private void onQuickPressed()
		{
			chosenSpinSpeed = chosenSpinSpeed == SPIN_SPEED_SETTINGS.QUICK ? SPIN_SPEED_SETTINGS.DEFAULT : SPIN_SPEED_SETTINGS.QUICK;
			if (spinSpeedChanged != null)
			{
				spinSpeedChanged(chosenSpinSpeed);
			}
		}

		/// <summary>
		/// The text is the first text mesh under the button.
		/// </summary>
		public void SetButtonText(string buttonText)
		{
			GetComponentInChildren<tk2dTextMesh>().text = buttonText;
		}

		public void ShowAutoSpin()
		{
			isAutoSpinShown = true;
			if (autoSpinButton != null)
			{
				autoSpinButton.setButtonPressedState(true);
			}
			if (onShowAutoSpin != null)
			{
				onShowAutoSpin();
			}
		}

		public void StopAutoSpin()
		{
			isAutoSpinShown = false;
			if (autoSpinButton != null)
			{
				autoSpinButton.setButtonPressedState(false);
			}
			if (onStopAutoSpin != null)
			{
				onStopAutoSpin();
			}
		}

		public SPIN_SPEED_SETTINGS getChosenSpinSpeed()
		{
			return chosenSpinSpeed;
		}

		/// <summary>
		/// A spin started elsewhere (the reels button) also ends the auto spin this button shows.
		/// </summary>
		public void onSpinPressedOutsideThisButton()
		{
			if (isAutoSpinShown)
			{
				StopAutoSpin();
			}
		}

		/// <summary>
		/// Centres the button text over the button, which may have moved since the view was laid
		/// out (MachineGUI.disableQuickSpin shifts it).
		/// </summary>
		public void updateTextualPositions()
		{
			Transform textTransform = GetComponentInChildren<tk2dTextMesh>().transform;
			textTransform.position = new Vector3(transform.position.x, textTransform.position.y, textTransform.position.z);
		}
	}
}
