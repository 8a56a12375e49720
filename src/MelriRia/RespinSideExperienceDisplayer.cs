/*
 * Unity component that plays the respin feature on screen. Create adds it to the reel system
 * object and stores the settings before Unity calls Start. Start loads the respin prefab, parents
 * it under this object and passes the settings to its IRespinAnimator. DisplaySideExperience reads
 * the tags of a respin win to remember the remaining count and whether the sequence just began or
 * ended, starts the matching animator coroutine and toggles quick spin and stop spin.
 * DisplaySideExperienceOnFollowUpSpin uses that remembered state to show the spins-left popups.
 */
using System.Collections.Generic;
using UnityEngine;
using ScionEngine;

namespace MelriRia {
	public class RespinSideExperienceDisplayer : MonoBehaviour, ISideExperienceDisplayer {
		private GameObject _reelSystemParent;
		private int _respinsLeft;
		private bool _isExperienceActive;
		private bool _isFirstRun;
		private MachineSettings _machineSettings;
		private IRespinAnimator _respinAnimator;
		private GameObject _RespinExperienceContainer;
		private GameObject _RespinExperienceReels;
		private bool _shouldDisableQuickSpin;
		private bool _shouldDisableStopSpin;

		public bool shouldDisableQuickSpin {
			get { return this._shouldDisableQuickSpin; } 
			set { this._shouldDisableQuickSpin = value; }
		}
		public bool shouldDisableStopSpin { 
			get { return this._shouldDisableStopSpin; } 
			set { this._shouldDisableStopSpin = value; }
		}

		public void onBetUpPressed() {

		}

		public void onBetDownPressed() {

		}

		public void onMaxBetPressed() {

		}

		public void SetOnFreeSpinsUpdate(System.Action onFreeSpinsUpdate) {

		}

		private System.Action<GameObject, System.Action<Screen> > _addScreenToScreenLaunchingQueue;
		public System.Action<GameObject, System.Action<Screen> > addScreenToScreenLaunchingQueue {
			get { return _addScreenToScreenLaunchingQueue; } 
			set { _addScreenToScreenLaunchingQueue = value; }
		}

		public void SetOnDisplayWinGain(System.Action<long> onWinGain) {

		}

		public void OnMachineExit () {

		}

		public bool shouldPromptProgressLossOnExit () {
			return false;
		}

		public void DisplaySideExperienceOnSpinEnd() {
		}

		public void DisplayInitialState(ResultSet spinResult) {
		}

		public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult) {
		}

		public static ISideExperienceDisplayer Create(GameObject parent, MachineSettings machineSettings) {
			RespinSideExperienceDisplayer component = parent.AddComponent<RespinSideExperienceDisplayer>();

			// Construct has to run before Start, because Start needs _machineSettings to load the
			// prefab.
			component.Construct (machineSettings, parent);
			return component;
		}

		private void Construct (MachineSettings machineSettings, GameObject parent) {
			this._reelSystemParent = parent;
			this._machineSettings = machineSettings;
		}

		/// <summary>
		/// Unity calls Start before the component's first update, so _respinAnimator is null until
		/// then.
		/// </summary>
		private void Start () {
			this._respinsLeft = 0;
			SetupRespinExperience ();
		}

		private void SetupRespinExperience () {
			GameObject bonusPrefab = ResourceManager.sharedManager.LoadPrefab ("Respin_RespinExperience_Prefab", this._machineSettings.MACHINE_TAG);
			GameObject anim = GameObject.Instantiate (bonusPrefab) as GameObject;

			anim.transform.parent = gameObject.transform;

			// The prefab root must carry an IRespinAnimator component, or the call on the next
			// line fails.
			this._respinAnimator = ((IRespinAnimator)anim.GetComponent (typeof (IRespinAnimator)));
			this._respinAnimator.SetMachineSettings (this._machineSettings, _reelSystemParent);
		}

		public bool hasSideExperienceToDisplay (IWin win) {
			if (win.getWinType () == WIN_TYPE.SIDE_EXPERIENCE) {
				ISideExperienceWin sideWin = ((ISideExperienceWin)win);

				if (sideWin.getSideWinType () == SIDE_WIN_TYPE.RESPIN_WIN) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// If this is called after tags with counts 3, 2 and 1 in turn, counts 3 and 2 show the
		/// spins-left popup. Count 1 plays the last-respin animation and clears _isFirstRun, so no
		/// further popup appears.
		/// </summary>
		public void DisplaySideExperienceOnFollowUpSpin (ISpinResult spinResult) {
			if (this._respinsLeft > 1 && this._isFirstRun) {
				this.StartCoroutine (this._respinAnimator.runRespinsLeftPopup (_respinsLeft));
			}
			else if (this._respinsLeft == 1 && this._isFirstRun) {
				this.StartCoroutine (this._respinAnimator.animateLastRespin(_respinsLeft));
				this._isFirstRun = false;
			}
		}

		public void DisplaySideExperience(IWin win, bool isStopSpinPressed, System.Action<long> onWinEnd) {
			bool isLastRun = false;
			bool isFirstRun = false;

			if (win.getWinType () == WIN_TYPE.SIDE_EXPERIENCE) {
				ISideExperienceWin sideWin = ((ISideExperienceWin)win);
				// The reel system is set before the subtype check through a cast to
				// RespinSideExperienceWin, so every side-experience win reaching here must be of
				// that class.
				this._respinAnimator.setReelSystemForFrame (((RespinSideExperienceWin)sideWin).reelSystem);
				if (sideWin.getSideWinType () == SIDE_WIN_TYPE.RESPIN_WIN) {
					RespinSideExperienceWin respinSideExperienceWin = ((RespinSideExperienceWin)win);
					List<RespinSideExperienceSymbolData> symbolSideExperienceData = respinSideExperienceWin.getSymbolsSideExperienceData();
					// Each branch passes this callback on; it reports the win amount to onWinEnd.
					System.Action afterPopUpEndedCallback = delegate { onWinEnd(respinSideExperienceWin.getWinAmount()); };

					if (respinSideExperienceWin.getIfWinIsAfterLinesShow ()) {
						this._respinAnimator.showWinPopUpIfNeeded (afterPopUpEndedCallback);
					}
					else {
						// All tags of one spin come from the same step, so _respinsLeft ends as
						// that step's count. A first-run tag blocks quick spin and stop spin, and
						// a last-run tag lifts the block.
						foreach (var experienceSymbolData in symbolSideExperienceData) {
							this._respinsLeft = experienceSymbolData.spinsRemaining;
							if (experienceSymbolData.isFirstRun) {
								isFirstRun = true;
								shouldDisableQuickSpin = true;
								shouldDisableStopSpin = true;
							}
							if (experienceSymbolData.isLastRun) {
								isLastRun = true;
								shouldDisableQuickSpin = false;
								shouldDisableStopSpin = false;
							}
						}

						if (isFirstRun) {
							this._isFirstRun = true;
							this.StartCoroutine (this._respinAnimator.runFirstRunOfExperience (symbolSideExperienceData, afterPopUpEndedCallback, _respinsLeft));
						} else if (isLastRun) {
							// On machines configured with sticky symbols, the last run gets only a
							// delay instead of the end animation.
							if (!_machineSettings.data.sideExperiencesConfiguration.hasStickySymbolsSideExperience) {
								this.StartCoroutine (this._respinAnimator.runEndExperienceAnimation (symbolSideExperienceData, afterPopUpEndedCallback));
							} else {
								this.StartCoroutine (this._respinAnimator.delayBeforeGivingBackControl (symbolSideExperienceData, afterPopUpEndedCallback));
							}
						}
						else {
							this.StartCoroutine (this._respinAnimator.delayBeforeGivingBackControl (symbolSideExperienceData, afterPopUpEndedCallback));
						}
					}
				}
			} else {
				// Wins that are not side experiences are only logged.
				LogManager.sharedManager.LogError(A.j.afs(47660));
			}
		}
	}
}
