/*
 * Plays the wild-reel animation for scatter change-reel side wins. Create adds the component to a
 * parent object and calls Construct, which stores the machine settings and loads and instantiates
 * the wild-reel prefab as a child animation controller. DisplaySideExperience later passes the
 * win's symbol data to that controller and reports the win amount through onWinEnd once the
 * animation finishes. Most other interface members do nothing, and both spin flags start as false.
 */
using UnityEngine;

namespace MelriRia
{
	class FreeSpinsConstReelChangeDisplayer :  MonoBehaviour , ISideExperienceDisplayer
	{
		private ConstReelsChangedSideExperienceAnimationController sideExperienceAnimationController;
		private MachineSettings machineSettings;
		private bool shouldDisableQuickSpinFlag = false;
		private bool shouldDisableStopSpinFlag = false;
		
		private System.Action<GameObject, System.Action<Screen>> screenAdder;
		
		/// <summary>
		/// The machineTag argument is not stored; instances come from Create, since Unity adds a
		/// MonoBehaviour with AddComponent rather than building it with new.
		/// </summary>
		public FreeSpinsConstReelChangeDisplayer(string machineTag)
		{

		}
		
		public bool shouldDisableQuickSpin {
			get {
				return shouldDisableQuickSpinFlag;
			}
			set {
				shouldDisableQuickSpinFlag = value;
			}
		}
		
		public bool shouldDisableStopSpin {
			get {
				return shouldDisableStopSpinFlag;
			}
			set {
				shouldDisableStopSpinFlag = value;
			}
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
		
		/// <summary>
		/// Use this instead of the constructor: it attaches the component to parent, and Construct
		/// then builds the animation child, so the displayer is ready before its first
		/// DisplaySideExperience call.
		/// </summary>
		public static ISideExperienceDisplayer Create(GameObject parent, MachineSettings machineSettings)
		{
			var displayer = parent.AddComponent<FreeSpinsConstReelChangeDisplayer>();
			displayer.Construct(machineSettings);
			return displayer;
		}
		
		private void Construct(MachineSettings machineSettings)
		{
			this.machineSettings = machineSettings;
			setup();
		}

		public void SetOnFreeSpinsUpdate(System.Action onFreeSpinsUpdate) {	
		
		}
		
		private void setup()
		{
			// setup must run only after Construct has assigned machineSettings, because both the
			// prefab lookup by machine tag and SetMachineSettings read it.
			var res = ResourceManager.sharedManager.LoadPrefab("WildReelChangeFreeSpinsPrefab", machineSettings.MACHINE_TAG);
			GameObject obj = Instantiate(res);
			obj.transform.parent = this.gameObject.transform;
			sideExperienceAnimationController = obj.GetComponent<ConstReelsChangedSideExperienceAnimationController>();
			sideExperienceAnimationController.SetMachineSettings(machineSettings);
		}

		public void SetOnDisplayWinGain(System.Action<long> onWinGain) {

		}
		
		public void DisplaySideExperience(IWin win, bool isStopSpinPressed , System.Action<long> onWinEnd) {
			// Only a SIDE_EXPERIENCE win of type SCATTER_CHANGE_REEL_WIN is animated. Another
			// side-experience type falls through without calling onWinEnd, and only wins that are
			// not side experiences are logged.
			if(win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE) {
				var sideWin = win as ISideExperienceWin;
				if(sideWin.getSideWinType() == SIDE_WIN_TYPE.SCATTER_CHANGE_REEL_WIN) {
					
					var constReelsChangedDuringFreeSpinsSideExperienceWin = win as ConstReelsChangedDuringFreeSpinsSideExperienceWin;
					var symbolsSideExperienceDataList = constReelsChangedDuringFreeSpinsSideExperienceWin.getSymbolsSideExperienceData();
					// onWinEnd is wrapped in this callback so the win amount is reported only when
					// RunWildAnimation signals completion.
					System.Action addAcition = () =>
					{
						onWinEnd(constReelsChangedDuringFreeSpinsSideExperienceWin.getWinAmount());
					};
					sideExperienceAnimationController.RunWildAnimation(symbolsSideExperienceDataList,addAcition);
				}
			}else{
				LogManager.sharedManager.LogError("FreeSpinsConstReelChangeDisplayer.DisplaySideExperience: Not a side experience");
			}
		}
		
		public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult) {

		}
		
		public void DisplaySideExperienceOnSpinEnd() {

		}
		
		public void DisplayInitialState(ResultSet spinResult) {

		}
		
		/// <summary>
		/// Matches exactly the win kind that DisplaySideExperience animates.
		/// </summary>
		public bool hasSideExperienceToDisplay(IWin win) {

			if(win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE)
			{
				var sideWin = win as ISideExperienceWin;
				if(sideWin.getSideWinType() == SIDE_WIN_TYPE.SCATTER_CHANGE_REEL_WIN) 
				{
					return true;
				} 
			}
			
			return false;
		}
		
		public bool shouldPromptProgressLossOnExit() {
			return false;
		}
		
		public void OnMachineExit() {

		}
		
		public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult) {
			
		}
	}
}
