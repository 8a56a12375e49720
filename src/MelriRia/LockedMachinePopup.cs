/*
 * Popup that tells the player what locks a machine; the OK and close buttons both close its
 * Screen.
 */
using UnityEngine;

namespace MelriRia
{
	[RequireComponent(typeof(Screen))]
	public class LockedMachinePopup : MonoBehaviour
	{
		private Screen screen;
		public tk2dUIItem okButton;
		public tk2dUIItem closeButton;
		public TMPro.TextMeshPro HeaderText;

		private System.Action _onClose;

		public LockedMachinePopup()
		{
		}

		public void configure(StageRequirements stageRequirments)
		{
			// Both checks can write the header; with a level of 5 and a balance of 1000 required,
			// the balance text is written second and is the one shown.
			if (0 < stageRequirments.requiredLevel)
			{
				this.HeaderText.text = "This machine requires Club " + stageRequirments.requiredLevel.ToString();
			}
			if (0L < stageRequirments.requiredBalance)
			{
				this.HeaderText.text = "This machine requires " + Tools.getNumericFormatString(stageRequirments.requiredBalance);
			}
		}

		private void Start()
		{
			this.screen = base.GetComponent<Screen>();
			this.okButton.OnClick += new System.Action(this.onClose);
			this.closeButton.OnClick += new System.Action(this.onClose);
		}

		private void onClose()
		{
			Screen screen = this.screen;
			screen.Close(delegate
			{
			});
		}

		private void Update()
		{
		}
	}
}
