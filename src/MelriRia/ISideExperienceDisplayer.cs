/*
 * Drives the side feature's display across a spin: setup callbacks for free-spin updates and win
 * gains, calls at spin start, follow-up spin and spin end, showing a win with a stop-spin flag,
 * initial state, bet button presses and machine exit. Two flags let it turn off quick spin and
 * stop spin, and it can ask to warn about progress loss on exit.
 */
using System;

namespace MelriRia
{
    public interface ISideExperienceDisplayer
    {
        /// <summary>
        /// A settable delegate that takes a GameObject and a callback receiving a Screen, so the
        /// host can supply the screen queue.
        /// </summary>
        Action<UnityEngine.GameObject, Action<Screen>> addScreenToScreenLaunchingQueue { get; set; }

        void SetOnFreeSpinsUpdate(Action onFreeSpinsUpdate);

        void SetOnDisplayWinGain(Action<long> onWinGain);

        /// <summary>
        /// onWinEnd receives a long amount, the same type as the balances and rewards.
        /// </summary>
        void DisplaySideExperience(IWin win, bool isStopSpinPressed, Action<long> onWinEnd);

        void DisplaySideExperienceOnSpinStart(ISpinResult spinResult);

        void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult);

        void DisplaySideExperienceOnSpinEnd();

        void DisplayInitialState(ResultSet spinResult);

        bool hasSideExperienceToDisplay(IWin win);

        bool shouldPromptProgressLossOnExit();

        void OnMachineExit();

        bool shouldDisableQuickSpin { get; }

        bool shouldDisableStopSpin { get; }

        void onBetUpPressed();

        void onBetDownPressed();

        void onMaxBetPressed();
    }
}
