/*
 * Displays the extra-free-spins-from-symbol side experience. The constructor loads the machine's
 * prefab, keeps its animation controller and parents the instance under the given object.
 * DisplaySideExperience accepts only side wins of that sub-type, copies their symbol data, plays
 * the animation and then reports the win amount through onWinEnd. hasSideExperienceToDisplay
 * applies the same two-step type test. The spin, bet and exit hooks are empty.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace MelriRia
{
	public class AdditionalFreeSpinsFromSymbolDisplayer : ISideExperienceDisplayer
	{
		private AdditionalFreeSpinsFromSymbolAnimationController animationController;
		private string m_machineTag;
		private bool m_shouldDisableStopSpin = false;
		private bool m_shouldDisableQuickSpin = false;

		private Action<GameObject, Action<Screen>> m_addScreenToScreenLaunchingQueue;
		public Action<GameObject, Action<Screen>> addScreenToScreenLaunchingQueue {
			set {
				this.m_addScreenToScreenLaunchingQueue = value;
			}
			get {
				return m_addScreenToScreenLaunchingQueue;
			}
		}

		public AdditionalFreeSpinsFromSymbolDisplayer(string machineTag, GameObject parent){
			this.m_machineTag = machineTag;
			var prefab = ResourceManager.sharedManager.LoadPrefab (SCREEN_PREFABS.ADDITIONAL_FREE_SPINS_SYMBOL_PREFAB, this.m_machineTag);
			// Without the prefab only an error is logged and animationController stays null, so
			// later wins skip the animation and finish at once.
			if (prefab != null) {
				var instantiated = (GameObject)GameObject.Instantiate (prefab);
				animationController = instantiated.GetComponent<AdditionalFreeSpinsFromSymbolAnimationController> ();
				instantiated.transform.parent = parent.transform;
			} else {
				LogManager.sharedManager.LogError ("No AdditionalFreeSpinsFromSymbolBuildUpPrefab found");
			}
		}

		public void SetOnFreeSpinsUpdate (Action onFreeSpinsUpdate){

		}


		public void Awake (){
		}

		public void SetOnDisplayWinGain (Action<long> onWinGain){
			
		}

		public void DisplaySideExperience(IWin win, bool isStopSpinPressed, Action<long> onWinEnd){
			if (win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE){
				var sideWin = (ISideExperienceWin) win;
				if (sideWin.getSideWinType() == SIDE_WIN_TYPE.ADDITIONAL_FREE_SPINS_FROM_SYMBOL_WIN){
					// The cast is only reached after the sub-type check. getWinAmount on this win
					// type returns 0, so onWinEnd receives 0.
					var sideExperienceWin = (AdditionalFreeSpinsFromSymbolWin) win;
					var symbols = sideExperienceWin.getSymbolsSideExperienceData();
					List<AdditionalFreeSpinsSymbolDataSideExperience> symbolsList = new List<AdditionalFreeSpinsSymbolDataSideExperience>();
					foreach(AdditionalFreeSpinsSymbolDataSideExperience sym in symbols){
						symbolsList.Add(sym);
					}
					// onWinEnd is wrapped so the controller can call it without arguments once it
					// has finished.
					Action onComplete = delegate{
						onWinEnd(sideExperienceWin.getWinAmount());
					};
					if (animationController != null){
						animationController.playAnimationOnSymbolList(symbolsList, onComplete);
						
					}else{
						onComplete();
					}
					
				}
			} else {
				LogManager.sharedManager.LogError ("AdditionalFreeSpinsFromSymbolWin is not side experience Win");
			}
		}
		
		public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult){
			
		}

		public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult){
			
		}

		public void DisplaySideExperienceOnSpinEnd(){
			
		}

		public void DisplayInitialState(ResultSet spinResult){
			
		}
		
		public bool hasSideExperienceToDisplay(IWin win){
			if (win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE){
				var sideWin = (ISideExperienceWin) win;
				return (sideWin.getSideWinType() == SIDE_WIN_TYPE.ADDITIONAL_FREE_SPINS_FROM_SYMBOL_WIN);
			} 
			return false;
		}

		public bool shouldPromptProgressLossOnExit() {
			return false;
		}

		public void OnMachineExit (){
		}

		/// <summary>
		/// Both flags start false and only change through these setters.
		/// </summary>
		public bool shouldDisableQuickSpin {
			get {
				return m_shouldDisableQuickSpin;
			}
			set {
				m_shouldDisableQuickSpin = value;
			}
		}

		public bool shouldDisableStopSpin {
			get {
				return m_shouldDisableStopSpin;
			}
			set {
				m_shouldDisableStopSpin = value;
			}
		}
		public void onBetUpPressed(){}
		public void onBetDownPressed(){}
		public void onMaxBetPressed(){}
	}
}
