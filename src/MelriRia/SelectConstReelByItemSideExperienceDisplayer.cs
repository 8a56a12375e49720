/*
 * Unity component that connects the side experience to its animation controller. Create adds it to
 * a parent object, then loads, instantiates and configures the controller prefab for the machine's
 * tag. For each win, hasSideExperienceToDisplay either slides the bar in or resets it, and
 * DisplaySideExperience runs the animation and reports the win amount when it ends. The quick-spin
 * and stop-spin flags are only stored here.
 */
using UnityEngine;
using System;
using MelriRia;

namespace MelriRia
{
    class SelectConstReelByItemSideExperienceDisplayer : MonoBehaviour, ISideExperienceDisplayer {

        private SelectConstReelByItemSideExperienceAnimationController m_animationController;

        private MachineSettings m_machineSettings;
        private bool m_shouldDisableQuickSpin = false;
        public bool shouldDisableQuickSpin {
            get { return m_shouldDisableQuickSpin; }
            set { m_shouldDisableQuickSpin = value; }
        }

        private bool m_shouldDisableStopSpin = false;
        public bool shouldDisableStopSpin {
            get { return m_shouldDisableStopSpin; }
            set { m_shouldDisableStopSpin = value; }
        }

        public SelectConstReelByItemSideExperienceDisplayer(string machineTag) : base() {}

        public void onBetUpPressed() {}

        public void onBetDownPressed() {}

        public void onMaxBetPressed() {}

        private Action<GameObject, Action<Screen>> m_addScreenToScreenLaunchingQueue;
        public Action<GameObject, Action<Screen>> addScreenToScreenLaunchingQueue{
            get { return m_addScreenToScreenLaunchingQueue; }
            set {
                m_addScreenToScreenLaunchingQueue = value;
            }
        }

        /// <summary>
        /// AddComponent creates the component, so the settings arrive through Construct rather than
        /// through a constructor.
        /// </summary>
        public static ISideExperienceDisplayer Create (GameObject parent, MachineSettings machineSettings) {
			var script = parent.AddComponent<SelectConstReelByItemSideExperienceDisplayer> ();

			script.Construct(machineSettings);

			return script;
        }
        private void Construct(MachineSettings machineSettings) {
            m_machineSettings = machineSettings;
            setup ();
        }

        public void SetOnFreeSpinsUpdate(Action onFreeSpinsUpdate) {}

        private void setup () {
            // Loads a prefab with this fixed name for the machine's tag; the instance is parented
            // here and must carry the animation controller component.
            GameObject animationControllerPrefab = ResourceManager.sharedManager.LoadPrefab("SelectConstReelByItemPrefab", m_machineSettings.MACHINE_TAG);
			GameObject animationControllerPrefabInstance = (GameObject)Instantiate(animationControllerPrefab);
			animationControllerPrefabInstance.transform.parent = this.gameObject.transform;
            m_animationController = animationControllerPrefabInstance.GetComponent<SelectConstReelByItemSideExperienceAnimationController>();

            // The thresholds and settings have to reach the controller before any init or
            // animation call.
            m_animationController.SetMachineSettings(m_machineSettings);
        }

        public void SetOnDisplayWinGain(Action<long> onWinGain) {}

        /// <summary>
        /// Runs only for SELECT_CONST_REEL side wins, and onWinEnd receives the win amount once the
        /// animation coroutine finishes. A side win of another kind leaves onWinEnd uncalled, and a
        /// win that is not a side win is only logged.
        /// </summary>
        public void DisplaySideExperience(IWin win, bool isStopSpinPressed, Action<long> onWinEnd) {
            if (win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE) {
                var sideWin = (ISideExperienceWin) win;
                if (sideWin.getSideWinType() == SIDE_WIN_TYPE.SELECT_CONST_REEL) {
                    var selectConstReelByItemSideExperienceWin = (SelectConstReelByItemSideExperienceWin) win;
                    var symbolsList = selectConstReelByItemSideExperienceWin.getSymbolsSideExperienceData ();

                    Action onCompletion = () => {
                        onWinEnd(selectConstReelByItemSideExperienceWin.getWinAmount());
                    };
                    this.m_animationController.RunAnimation(symbolsList, onCompletion);
                }
            } else {
                LogManager.sharedManager.LogError("The win is not of type SIDE_EXPERIENCE!");
            }
        }

        public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult) {}

        public void DisplaySideExperienceOnSpinEnd() {}

        public void DisplayInitialState(ResultSet spinResult) {}

        /// <summary>
        /// Has side effects: a matching win slides the bar in and starts the trail loop through
        /// init, while any other win slides the bar out and empties it through resetBar. The bar is
        /// on screen for an animation only if this has run first for that win.
        /// </summary>
        public bool hasSideExperienceToDisplay(IWin win) {
            if (win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE) {
                var sideWin = (ISideExperienceWin) win;
                if (sideWin.getSideWinType() == SIDE_WIN_TYPE.SELECT_CONST_REEL) {
                    m_animationController.init ();
                    return true;
                }
            }
            m_animationController.resetBar ();
            return false;
        }

        public bool shouldPromptProgressLossOnExit() {
            return false;
        }

        public void OnMachineExit() {}

        public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult)
        {
        }
    }
}
