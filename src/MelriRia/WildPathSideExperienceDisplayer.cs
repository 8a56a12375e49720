/*
 * Shows wild path wins by handing them to an animation controller that it loads as a child object.
 * Create attaches the component and stores the machine settings; Unity's Start then loads the
 * controller prefab by the machine tag, so the settings must be stored before Start, and
 * DisplaySideExperience only works after Start. A matching win's symbol data goes to the
 * controller, and the win amount is passed to onWinEnd once the animation finishes. Most other
 * display hooks are empty, and the three properties just hold what the caller sets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class WildPathSideExperienceDisplayer : MonoBehaviour, ISideExperienceDisplayer
    {
        private MachineSettings machineSettings;
        private IWildPathAnimationController wildPathAnimationController;
        private Action<GameObject, Action<Screen>> _addScreenToScreenLaunchingQueue;
        private bool _shouldDisableQuickSpin;
        private bool _shouldDisableStopSpin;

        public WildPathSideExperienceDisplayer()
        {
        }
        public void SetOnDisplayWinGain(Action<long> onWinGain)
        {
        }

        public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult)
        {
        }

        public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult)
        {
        } 

        public void DisplaySideExperienceOnSpinEnd()
        {
        }

        public void DisplayInitialState(ResultSet spinResult)
        {
        }

        public bool hasSideExperienceToDisplay(IWin win)
        {
            // The short-circuit && means the cast to ISideExperienceWin is only reached when the
            // win type is SIDE_EXPERIENCE.
            return win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE && ((ISideExperienceWin)win).getSideWinType() == SIDE_WIN_TYPE.WILD_PATH_WIN;
        }

        public bool shouldPromptProgressLossOnExit()
        {
            return false;
        }

        public void OnMachineExit()
        {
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

        public Action<GameObject,Action<Screen>> addScreenToScreenLaunchingQueue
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

        public void SetOnFreeSpinsUpdate(Action onFreeSpinsUpdate)
        {
        }

        /// <summary>
        /// Construct runs in the same call as AddComponent, before Unity calls Start, so
        /// machineSettings is already set when SetupWildPathExperience reads MACHINE_TAG.
        /// </summary>
        public static ISideExperienceDisplayer Create(GameObject parent, MachineSettings machineSettings)
        {
            WildPathSideExperienceDisplayer sideExperienceDisplayer = parent.AddComponent<WildPathSideExperienceDisplayer>();
            sideExperienceDisplayer.Construct(machineSettings);

            return sideExperienceDisplayer;

        }

        private void Start()
        {
            SetupWildPathExperience();
        }

        private void SetupWildPathExperience()
        {
            GameObject wildpathAnimationPrefab = ResourceManager.sharedManager.LoadPrefab("WildPathAnimationController", machineSettings.MACHINE_TAG);
            var wildpathAnimationObject = GameObject.Instantiate(wildpathAnimationPrefab);
            wildpathAnimationObject.transform.parent = gameObject.transform;
            // Looked up by interface, so any component on the prefab that implements
            // IWildPathAnimationController will serve.
            wildPathAnimationController = (IWildPathAnimationController)wildpathAnimationObject.GetComponent(typeof(IWildPathAnimationController));
        }

        private void Construct(MachineSettings machineSettings)
        {
            this.machineSettings = machineSettings;
        }

        public void DisplaySideExperience(IWin win, bool isStopSpinPressed, Action<long> onWinEnd)
        {
            if (win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE)
            {
                var sideExperienceWin = (ISideExperienceWin)win;

                if (sideExperienceWin.getSideWinType() == SIDE_WIN_TYPE.WILD_PATH_WIN)
                {
                    var wildPathSideExperienceWin = (WildPathSideExperienceWin)win;
                    List<WildPathSideExperienceSymbolData> symbolsSideExperienceData = wildPathSideExperienceWin.getSymbolsSideExperienceData();

                    // Wraps the callback so the controller's parameterless completion reports this
                    // win's amount.
                    Action onWinFinishAction = () => { onWinEnd(wildPathSideExperienceWin.getWinAmount()); };
                    wildPathAnimationController.RunWildPathAnimation(symbolsSideExperienceData, onWinFinishAction);
                }
            }
            else
            {
                // A win that is not a side experience is only logged, and onWinEnd is not invoked
                // for it.
                LogManager.sharedManager.LogError("Different win type sent to WildPathSideExperience");
            }
        }

    }
}
