/*
 * Spin animation contract: animate a spin result at a speed, stop a reel once it can be stopped,
 * and report end and stopped symbols through settable callbacks.
 */
using System;

namespace MelriRia
{
    public interface ISpinAnimator
    {
        void animateSpin(ISpinResult spinResult, SPIN_SPEED_SETTINGS speed);

        /// <summary>
        /// Takes the reel index and the first visible symbol to stop on; CanStopReelAnimation
        /// checks the same reel index first.
        /// </summary>
        void StopReelAnimation(int reelIndex, int currentFirstVisibleSymbolOnReel);

        bool CanStopReelAnimation(int reelIndex);

        bool IsAnimatingSpin();

        Action onAnimationEnd { get; set; }

        Action<Symbol> onSymbolStoppedOnReel { get; set; }

        void handleInitialresultSetData(ResultSet resultSet);
    }
}
