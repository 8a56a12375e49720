/*
 * Shows free-spin number generator wins by driving an animation controller that Start instantiates
 * from a loaded prefab. Create adds the component and stores the machine settings that Start needs
 * for the prefab's machine tag, so Create must come first. DisplaySideExperience checks the win
 * type and passes the win's symbol data to the controller, whose completion reports the win amount
 * to onWinEnd. Most other hooks are empty.
 */
using System;
using UnityEngine;
using A;
using System.Collections.Generic;

namespace MelriRia
{
    public class FreeSpinNumberGeneratorDisplayer : MonoBehaviour, ISideExperienceDisplayer
    {
        private MachineSettings machineSettings;
        private FreeSpinNumberGeneratorAnimationController freespinNumberGeneratorAnimationController;

        private bool shoultDisableQuickSpin = false;
        private bool shoultDisableStopSpin = false;

        /// <summary>
        /// Plain flags with no effect inside this class; callers may set and read them.
        /// </summary>
        public bool shouldDisableQuickSpin { get { return shoultDisableQuickSpin; } set { shoultDisableQuickSpin = value; } }
        public bool shouldDisableStopSpin { get { return shoultDisableStopSpin; } set { shoultDisableStopSpin = value; } }

        public void onBetUpPressed()
        {

        }

        public void onBetDownPressed()
        {

        }

        public void onMaxBetPressed()
        {
            
        }

        public void SetOnFreeSpinsUpdate(Action onFreeSpinsUpdate)
        {

        }

        public Action<GameObject, Action<Screen>> addScreenToScreenLaunchingQueue { get; set; }

        /// <summary>
        /// Factory used in place of a constructor, since components are created with AddComponent.
        /// </summary>
        public static ISideExperienceDisplayer Create(GameObject parent, MachineSettings machineSettings)
        {
            FreeSpinNumberGeneratorDisplayer displayer = parent.AddComponent<FreeSpinNumberGeneratorDisplayer>();
            displayer.Construct(machineSettings);
            return displayer;
        }

        private void Construct(MachineSettings machineSettings)
        {
            this.machineSettings = machineSettings;
        }

        public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult)
        {
        }

        public void SetOnDisplayWinGain(Action<long> onWinGain)
        {
        }

        public void DisplaySideExperience(IWin win, bool isStopSpinPressed, Action<long> onWinEnd)
        {
            // The called method is not a coroutine, so this returns once the animation starts;
            // onWinEnd fires later, and isStopSpinPressed is not passed on.
            DisplaySideExperienceCoroutine(win, false, onWinEnd);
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

        /// <summary>
        /// True only for side-experience wins whose side type is the free-spin number generator.
        /// </summary>
        public bool hasSideExperienceToDisplay(IWin win)
        {
            if(win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE)
            {
                ISideExperienceWin sideWin = (ISideExperienceWin)win;
                if(sideWin.getSideWinType() == SIDE_WIN_TYPE.FREE_SPIN_NUMBER_GENERATOR)
                {
                    return true;
                }
            }
            return false;
        }

        public bool shouldPromptProgressLossOnExit()
        {
            return false;
        }

        public void OnMachineExit()
        {
        }

        /// <summary>
        /// Requires Start to have run, since the animation controller is assigned there.
        /// </summary>
        private void DisplaySideExperienceCoroutine(IWin win, bool isStopSpinPressed, Action<long> onWinEnd)
        {
            if (win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE)
            {
                ISideExperienceWin sideWin = (ISideExperienceWin)win;
                // A side-experience win of another side type is ignored without logging; only
                // non-side-experience wins log an error.
                if(sideWin.getSideWinType() == SIDE_WIN_TYPE.FREE_SPIN_NUMBER_GENERATOR)
                {
                    FreeSpinNumberGeneratorWin fsngw = (FreeSpinNumberGeneratorWin)win;
                    List<FreeSpinNumberGeneratorSymbolData> freeSpinNumberSymbolData = fsngw.getSymbolsSideExperienceData( );

                    // Reports the win's amount, which stays at its default 0 because
                    // FreeSpinNumberGeneratorWin never assigns it.
                    Action animationCompletionAction = ( ) =>
                    {
                        onWinEnd.Invoke(fsngw.getWinAmount( ));
                    };

                    freespinNumberGeneratorAnimationController.RunAnimation(freeSpinNumberSymbolData, animationCompletionAction);
                }
            }
            else
            {
                LogManager.sharedManager.LogError(j.afs(47660));
            }
        }

        void Start()
        {
            // Loads the animator prefab scoped by the machine tag, so machineSettings must already
            // be set by Construct.
            GameObject animatorObject = ResourceManager.sharedManager.LoadPrefab(j.afs( 70956), machineSettings.MACHINE_TAG);
            GameObject animatorInstance = Instantiate(animatorObject);
            // Parenting to this object keeps the animator under the displayer in the hierarchy.
            animatorInstance.transform.parent = transform;
            freespinNumberGeneratorAnimationController =
                (FreeSpinNumberGeneratorAnimationController)animatorInstance.GetComponent(typeof(FreeSpinNumberGeneratorAnimationController));

            freespinNumberGeneratorAnimationController.Setup(machineSettings);
        }
    }
}
