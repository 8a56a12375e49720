/*
 * Shows a free-spins award screen and chains callbacks when it closes. Construct must be called
 * before the count is read or written, since it caches the text component the count lives in.
 * Start loads its sound with the machine tag that Construct stores. Pressing close asks the Screen
 * to close, then runs the completion callback, and the close callback later raises onClosePressed.
 */
namespace MelriRia
{
	using System;
	using UnityEngine;

	[RequireComponent(typeof(Screen))]
	public class WinScatterScreen : MonoBehaviour, IScatterWinScreen
	{
		public Action onClosePressed;

		public tk2dUIItem m_CloseButton;

		public GameObject TextFreeSpinsObject;

		private ITextComponent m_TextFreeSpins;

		private Screen m_ScreenBehaviour;

		private string MACHINE_TAG;

		private bool HAS_SCATTER_SOUND;

		private Action m_onComplete;

		private IWin m_win;

		/// <summary>
		/// Constructs the WIN screen.
		/// </summary>
		/// <param name="machineSettings">Machine settings.</param>
		/// <param name="win">Win.</param>
		/// <param name="onComplete">Chaining on complete event.</param>
		public void Construct(MachineSettings machineSettings, IWin win, Action onComplete)
		{
			this.MACHINE_TAG = machineSettings.MACHINE_TAG;
			this.HAS_SCATTER_SOUND = machineSettings.HAS_SCATTER_SOUND;
			this.m_TextFreeSpins = (ITextComponent)this.TextFreeSpinsObject.GetComponent(typeof(ITextComponent));

			this.m_onComplete = onComplete;
			this.m_win = win;

			// This must follow the component lookup above, because the setter writes into that
			// text; a win of 7.9 shows as 7.
			this.FreeSpins = (int)win.getWinAmount();
		}

		void Start()
		{
			this.m_ScreenBehaviour = GetComponent<Screen>();

			m_CloseButton.OnClick += this.onClose;

			SoundManager.sharedManager().stopSpinSound();
			SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("AwardFreeSpins", this.MACHINE_TAG));
		}

		public int FreeSpins
		{
			get
			{
				// The count is read back from the displayed text, so non-numeric text throws here.
				return int.Parse(this.m_TextFreeSpins.text);
			}
			set
			{
				this.m_TextFreeSpins.text = value.ToString();
			}
		}

		private void onClose()
		{
			// Close returns before onWinScreenClosed necessarily runs, so m_onComplete may fire
			// before onClosePressed and before the spin sound restarts.
			this.m_ScreenBehaviour.Close(this.onWinScreenClosed);

			if (this.m_onComplete != null)
			{
				this.m_onComplete();
			}
		}

		void Update()
		{

		}

		private void onWinScreenClosed()
		{
			if (onClosePressed != null)
			{
				onClosePressed();
			}

			SoundManager.sharedManager().playSpinSound();
		}
	}
}
