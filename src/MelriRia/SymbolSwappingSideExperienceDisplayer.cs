/*
 * Plays the symbol-swapping animation for wins whose side type is SYMBOL_SWAPPING_WIN. Create adds
 * the component and stores the machine settings. Unity's Start then loads that machine's animation
 * controller prefab and parents it under this object, so the settings must be in place before the
 * first frame. DisplaySideExperience hands the win's swap entries to that controller and reports
 * the win amount through onWinEnd once the animation completes. The bet, exit and spin-phase hooks
 * do nothing, and the flag and queue properties only store values.
 */
using System;
using UnityEngine;

namespace MelriRia
{
    public class SymbolSwappingSideExperienceDisplayer : MonoBehaviour, ISideExperienceDisplayer
    {
        private MachineSettings machineSettings;
        private SymbolSwappingAnimationController symbolSwappingAnimationController;
        private GameObject spinButton;
        private GameObject quickSpinButton;
        private bool _shouldDisableQuickSpin;
        private bool _shouldDisableStopSpin;
        private Action<GameObject, Action<Screen>> _addScreenToScreenLaunchingQueue;

        public bool shouldDisableQuickSpin
        {
            set
            {
                _shouldDisableQuickSpin = value;
            }
            get
            {
                return _shouldDisableQuickSpin;
            }
        }

        public bool shouldDisableStopSpin
        {
            set
            {
                _shouldDisableStopSpin = value;
            }
            get
            {
                return _shouldDisableStopSpin;
            }
        }

        public void onBetUpPressed()
        {
        }

        public void onBetDownPressed()
        {
        }

        public void onMaxBetPressed()
        {
        }

        public Action<GameObject, Action<Screen>> addScreenToScreenLaunchingQueue
        {
            set
            {
                _addScreenToScreenLaunchingQueue = value;
            }
            get
            {
                return _addScreenToScreenLaunchingQueue;
            }
        }

        public void SetOnFreeSpinsUpdate(Action onFreeSpinsUpdate)
        {
        }

        public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult)
        {
        }

        public void SetOnDisplayWinGain(Action<long> onWinGain)
        {
        }

        public void OnMachineExit()
        {
        }

        public bool shouldPromptProgressLossOnExit()
        {
            return false;
        }

        /// <summary>
        /// Construct runs right after AddComponent and before Unity can call Start, so
        /// SetupSymbolSwappingExperience sees the settings.
        /// </summary>
        public static ISideExperienceDisplayer Create(GameObject parent, MachineSettings machineSettings)
        {
            var displayer = parent.AddComponent<SymbolSwappingSideExperienceDisplayer>();
            displayer.Construct(machineSettings);
            return displayer;
        }

        void Construct(MachineSettings machineSettings)
        {
            this.machineSettings = machineSettings;
        }

        void Start()
        {
            SetupSymbolSwappingExperience();
        }

        /// <summary>
        /// DisplaySideExperience relies on the controller set here, so Start must have run before
        /// any display.
        /// </summary>
        private void SetupSymbolSwappingExperience()
        {
            var symbolSwappingExperiencePrefab = ResourceManager.sharedManager.LoadPrefab(StringHash.User.resources_prefabs_machineextraslotelements_symbolswapping_symbolswappinganimationcontroller, machineSettings.MACHINE_TAG);
            var symbolSwappingController = GameObject.Instantiate(symbolSwappingExperiencePrefab);
            // Assigning transform.parent keeps the instance's world position.
            symbolSwappingController.transform.parent = gameObject.transform;

            symbolSwappingAnimationController = symbolSwappingController.GetComponent<SymbolSwappingAnimationController>();
            symbolSwappingAnimationController.SetMachineSettings(machineSettings);
        }

        public bool hasSideExperienceToDisplay(IWin win)
        {
            if (win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE)
            {
                var sideExperienceWin = (ISideExperienceWin)win;
                if (sideExperienceWin.getSideWinType() == SIDE_WIN_TYPE.SYMBOL_SWAPPING_WIN)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A side-experience win of another side type falls through without calling onWinEnd. Any
        /// other win is logged as an error and also never reaches onWinEnd.
        /// </summary>
        public void DisplaySideExperience(IWin win, bool isStopSpinPressed, Action<long> onWinEnd)
        {
            if (win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE)
            {
                var sideExperienceWin = (ISideExperienceWin)win;
                if (sideExperienceWin.getSideWinType() == SIDE_WIN_TYPE.SYMBOL_SWAPPING_WIN)
                {
                    var symbolSwappingSideExperienceWin = (SymbolSwappingSideExperienceWin)win;
                    // The controller receives a copy of the entry list, not the win's own list.
                    var allSideExperiencesData = symbolSwappingSideExperienceWin.getSymbolsSideExperienceData();

                    // The amount is read when the animation finishes, not when display starts.
                    Action onCompleteAnimation = () => onWinEnd.Invoke(symbolSwappingSideExperienceWin.getWinAmount());

                    symbolSwappingAnimationController.RunSymbolSwappingAnimation(allSideExperiencesData, onCompleteAnimation);
                }
            }
            else
            {
                LogManager.sharedManager.LogError(StringHash.User.Errors.expected_side_exp_win);
            }
        }

        public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult)
        {
        }

        public void DisplaySideExperienceOnSpinEnd()
        {
        }

        public void DisplayInitialState(ResultSet spinResult)
        {
        }
    }
}
