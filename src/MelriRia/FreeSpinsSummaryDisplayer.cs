/*
 * Shows the end-of-free-spins summary screen for FREE_SPINS_SUMMARY_WIN side wins.
 * DisplaySideExperience stops the spin sound, plays a win-end effect and instantiates the summary
 * screen prefab for this machine's tag. It fills the screen with the win's free spin count and
 * total amount, and calls onWinEnd with 0 when the screen's close callback fires. Quick spin and
 * stop spin are never disabled.
 */
using UnityEngine;

namespace MelriRia
{
	public class FreeSpinsSummaryDisplayer : ISideExperienceDisplayer
	{
		private System.Action<GameObject, System.Action<Screen>> screenAdder;
		private string machineTag = string.Empty;
		
		public FreeSpinsSummaryDisplayer(MachineSettings settings){
			this.machineTag = settings.MACHINE_TAG;

		}

		public void SetOnDisplayWinGain(System.Action<long> onWinGain) {

		}

		public void SetOnFreeSpinsUpdate(System.Action onFreeSpinsUpdate) {
			
			// The callback is run once, at the moment it is registered, and is not kept for later
			// wins.
			onFreeSpinsUpdate();
		}

		public void DisplaySideExperience(IWin win, bool isStopSpinPressed, System.Action<long> onWinEnd) 
		{
			SoundManager.sharedManager().stopSpinSound();
			AudioClip winEndSound = ResourceManager.sharedManager.LoadSound("WinEndSoundMismatch", this.machineTag);
			SoundManager.sharedManager().playEffect(winEndSound);

			// Direct cast: the win must be a FreeSpinsSummaryWin, which hasSideExperienceToDisplay
			// selects by its FREE_SPINS_SUMMARY_WIN type. Any other type throws
			// InvalidCastException here.
			var freeSpinsSummaryWin =(FreeSpinsSummaryWin)win;
			var originalScreenPrefab = ResourceManager.sharedManager.LoadPrefab("FreeSpinsSummaryScreen", this.machineTag);
			GameObject screenObject = UnityEngine.Object.Instantiate (originalScreenPrefab) as GameObject;
			FreeSpinsSummaryScreen screenScript = screenObject.GetComponent<FreeSpinsSummaryScreen>();
			// onWinEnd receives 0, so the summary screen itself adds no amount; the call only
			// signals that the player closed the screen.
			screenScript.Construct(freeSpinsSummaryWin.getFreeSpinsSum(), freeSpinsSummaryWin.getWinAmount(), () => {
				onWinEnd(0);
			});
		}

		public bool hasSideExperienceToDisplay(IWin win) {

			if(win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE)
			{
				var sideWin = win as ISideExperienceWin;
				if(sideWin.getSideWinType() == SIDE_WIN_TYPE.FREE_SPINS_SUMMARY_WIN) 
				{
					return true;
				} 
			}
			
			return false;
		}

		public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult) {
		}

		public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult) {

		}
		
		public void DisplaySideExperienceOnSpinEnd() {
		}
		
		public void DisplayInitialState(ResultSet spinResult) {
		}

		public bool shouldPromptProgressLossOnExit() {
			return false;
		}
		
		public void OnMachineExit() {

		}

		public void onBetUpPressed() {
			
		}
		
		public void onBetDownPressed() {
			
		}
		
		public void onMaxBetPressed() {
			
		}

		public System.Action<GameObject, System.Action<Screen>> addScreenToScreenLaunchingQueue {
			get {
				return screenAdder;
			}
			set {
				screenAdder = value;
			}
		}
		
		public bool shouldDisableQuickSpin {
			get {
				return false;
			}
		}

		public bool shouldDisableStopSpin {
			get {
				return false;
			}
		}

	}
}
