/*
 * Respin animation contract. Its multi-step routines return IEnumerator, so in Unity they run as
 * coroutines, usually through StartCoroutine. Completion is reported through the onCompletion
 * Action they take, not through a return value. setReelSystemForFrame and SetMachineSettings
 * supply the ReelSystem, settings and machine object; the interface does not enforce when they are
 * called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public interface IRespinAnimator
    {
        /// <summary>
        /// The GameObject[][] is jagged, so each inner array can have its own length. winAmount is
        /// a long, matching the player balances.
        /// </summary>
        IEnumerator runEndOfExperienceFromStickyExperience(List<GameObject> stickyAnimationsForRespin, GameObject[][] symbolsToUseAsWinAnimations, Action onCompletion, long winAmount, List<GameObject> additionalStickyPrefabs);

        IEnumerator delayBeforeGivingBackControl(List<RespinSideExperienceSymbolData> symbolsSideExperienceData, Action onCompletion);

        IEnumerator runEndExperienceAnimation(List<RespinSideExperienceSymbolData> symbolsSideExperienceData, Action onCompletion);

        IEnumerator runFirstRunOfExperience(List<RespinSideExperienceSymbolData> symbolsSideExperienceData, Action onCompletion, int spinsLeftForExperience);

        void showWinPopUpIfNeeded(Action onCompletion);

        void setReelSystemForFrame(ReelSystem reelSystem);

        IEnumerator animateLastRespin(int spinsLeftForExperience);

        IEnumerator runRespinsLeftPopup(int spinsLeftForExperience);

        void SetMachineSettings(MachineSettings _machineSettings, GameObject machine);
    }
}
