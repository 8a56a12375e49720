/*
 * Shows the symbols-reward free-spins animation through an ISymbolsRewardFreeSpinsAnimator taken
 * from a prefab that Attach loads for the machine. DisplaySideExperience runs the animator's
 * before-scatter coroutine to its end and then reports a gain of 0. Spin start and follow-up spins
 * each call the animator's OnSpinStart. The remaining hooks do nothing, and the properties only
 * store values.
 */
using UnityEngine;
using System.Collections;
using System;

namespace MelriRia
{
    // SymbolsRewardFreeSpins should not use values from SpineResult
    public class SymbolsRewardFreeSpinsSideExperienceDisplayer : MonoBehaviour, ISideExperienceDisplayer
    {
        public const string ANIMATION_CONTROLLER_TAG = "SymbolsRewardFreeSpinsAnimator";

        private ISymbolsRewardFreeSpinsAnimator animationController;

        Action<GameObject, Action<Screen>> _addScreenToScreenLaunchingQueue;

        bool _shouldDisableQuickSpin;

        bool _shouldDisableStopSpin;

        public void SetOnFreeSpinsUpdate(Action onFreeSpinsUpdate) { }

        /// <summary>
        /// Loads and instantiates the machine's animator prefab and keeps its
        /// ISymbolsRewardFreeSpinsAnimator component. The prefab must carry that component, since
        /// the display and spin-start hooks call it.
        /// </summary>
        public static SymbolsRewardFreeSpinsSideExperienceDisplayer Attach(GameObject context, MachineSettings settings)
        {
            var instance = context.AddComponent<SymbolsRewardFreeSpinsSideExperienceDisplayer>();

            var prefab = ResourceManager.sharedManager.LoadPrefab(StringHash.User.resources_prefabs_machineextraslotelements_sidexperiencesanimators_symbolsrewardfreespinswinanimator, settings.MACHINE_TAG);
            var instant = GameObject.Instantiate(prefab);
            instance.animationController = instant.GetComponent<ISymbolsRewardFreeSpinsAnimator>();
            // Passing true for worldPositionStays keeps the instance's world placement when it is
            // parented.
            instant.transform.SetParent(context.transform, true);

            return instance;
        }

        public void SetOnDisplayWinGain(Action<long> onWinGain) { }

        public void DisplaySideExperience(IWin win, bool isStopSpinPressed, Action<long> onWinEnd)
        {
            // A win that is not a SymbolsRewardFreeSpinsWin reaches the animator as null.
            var variable = StartCoroutine(onBeforeScatterDisplayEvent(win as SymbolsRewardFreeSpinsWin, isStopSpinPressed, onWinEnd));
        }

        IEnumerator onBeforeScatterDisplayEvent(SymbolsRewardFreeSpinsWin win, bool isStopSpinPressed, Action<long> onWinEnd)
        {
            // Waiting on the nested coroutine holds onWinEnd back until the animation finishes.
            yield return StartCoroutine(animationController.OnBeforeScatterDisplayEvent(win));

            // Reports 0 because this displayer adds no win amount of its own.
            onWinEnd(0);
        }

        public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult)
        {
            animationController.OnSpinStart();
        }

        /// <summary>
        /// Calls the same animator hook as a normal spin start.
        /// </summary>
        public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult)
        {
            animationController.OnSpinStart();
        }

        public void DisplaySideExperienceOnSpinEnd()
        { }

        public void DisplayInitialState(ResultSet spinResult)
        { }

        public bool hasSideExperienceToDisplay(IWin win)
        {
            // A SIDE_EXPERIENCE win must implement ISideExperienceWin here, because the result of
            // the as-cast is used without a null check.
            if(win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE)
            {
                if ((win as ISideExperienceWin).getSideWinType() == SIDE_WIN_TYPE.SYMBOLS_REWARD_FREE_SPINS_WIN)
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
        { }

        public void onBetUpPressed()
        { }

        public void onBetDownPressed()
        { }

        public void onMaxBetPressed()
        { }

        public Action<GameObject, Action<Screen>> addScreenToScreenLaunchingQueue
        {
            get
            {
                return _addScreenToScreenLaunchingQueue;
            }

            set
            {
                _addScreenToScreenLaunchingQueue = value;
            }
        }

        public bool shouldDisableQuickSpin
        {
            get
            {
                return _shouldDisableQuickSpin;
            }
            set
            {
                _shouldDisableQuickSpin = value;
            }
        }

        public bool shouldDisableStopSpin
        {
            get
            {
                return _shouldDisableStopSpin;
            }
            set
            {
                _shouldDisableStopSpin = value;
            }
        }
    }
}
