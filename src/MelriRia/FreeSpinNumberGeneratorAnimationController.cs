/*
 * Creates one number reel per scatter entry, sets each up in turn and starts its animation,
 * counting reels still running so the stored completion fires when the count drops to zero.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace MelriRia
{
    /// <summary>
    /// Spins a number reel on each scatter with a free-spin result other than 1 and reports
    /// completion when every reel has finished, or at once when every result is 1.
    /// </summary>
    public class FreeSpinNumberGeneratorAnimationController : MonoBehaviour
    {
        public GameObject symbolReel;

        private Action onCompletion;
        /// <summary>
        /// Incremented for each created reel and decremented by onFinishedNumberAnimation as each
        /// reel reports back.
        /// </summary>
        private int numberLeftForAnimation;

        public void Setup(MachineSettings machineSettings)
        {
            
        }

        public void RunAnimation(List<FreeSpinNumberGeneratorSymbolData> symbolsSideExperienceData, Action onCompletion)
        {
            // StartCoroutine runs the routine up to its first yield before returning, and each
            // reel's setup is yielded on before animateTo, so onCompletion is stored before any
            // reel can report.
            Coroutine stea = StartCoroutine(createReelForEachSymbol(symbolsSideExperienceData));
            this.onCompletion = onCompletion;
        }

        IEnumerator createReelForEachSymbol(List<FreeSpinNumberGeneratorSymbolData> symbolsSideExperienceData)
        {
            bool anyReel = false;
            foreach (FreeSpinNumberGeneratorSymbolData fnsd in symbolsSideExperienceData)
            {
                // A result of 1 gets no reel.
                if (fnsd.FreeSpinResult != 1)
                {
                    anyReel = true;
                    numberLeftForAnimation++;
                    GameObject newReel = Instantiate(symbolReel);
                    newReel.transform.position = fnsd.Symbol.transform.position;
                    ISymbolReelController sym = (ISymbolReelController)newReel.GetComponent(typeof(ISymbolReelController));
                    // Each reel's setup finishes before its animation starts and before the next
                    // reel is created, while animations already started keep running.
                    yield return StartCoroutine(sym.setupRoutine(fnsd.FreeSpinResult));
                    bool shouldNotify = true;
                    sym.animateTo(fnsd.FreeSpinResult, onFinishedNumberAnimation, shouldNotify);
                }
            }
            if (!anyReel)
            {
                // Waits a frame, so RunAnimation has stored onCompletion.
                yield return null;
                if (onCompletion != null)
                {
                    onCompletion.Invoke();
                }
            }
        }

        private void onFinishedNumberAnimation()
        {
            numberLeftForAnimation--;
            // Fires completion once the last counted reel reports; e.g. with results 3, 1 and 5
            // two reels count, and the second report fires it.
            if (numberLeftForAnimation <= 0)
            {
                if (onCompletion != null)
                {
                    onCompletion.Invoke( );
                }
            }
        }
    }
}
