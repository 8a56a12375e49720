/*
 * Plays the wild path sequence on the reels and reports back when it ends. RunWildPathAnimation
 * resets the per-run state and starts one coroutine that runs three stages in order: compass
 * symbols replace each wild-path symbol and spin, then the cells those compasses point to glow and
 * shrink one step at a time, then a short delay before onWinEnd is invoked. The wildPathSymbols
 * list filled in the first stage and the revealed-cell grid sized by setDimensions are shared
 * between stages, so the stages must keep this order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class WildPathAnimationController : MonoBehaviour, IWildPathAnimationController
    {
        private const string SUCCESSFUL_TRANSFORMATION_SOUND_KEY = "successfulTransformation";

        public float ANIMATION_DURATION = 2.3f;
        public float END_ANIMATION_DELAY = 0.1f;

        public GameObject specialSymbolPrefab = null;
        public GameObject wildSymbolGlowPrefab = null;

        private List<WildPathSideExperienceSymbolData> wildPathSymbols;
        /// <summary>
        /// Marks cells already turned wild in this run, indexed [column][row], so a cell reached by
        /// several compasses or steps is animated only once.
        /// </summary>
        private bool[][] revieledSpecialSymbols;

        public AudioClip symbolSpinSound;
        public AudioClip successfulTransformationSound;

        /// <summary>
        /// Set by setDimensions; lets spinSoundRoutine skip the spin sound when the spin had no
        /// wild-path symbol.
        /// </summary>
        private bool existsWildPathSymbol = false;

        /// <summary>
        /// Sizes the grid from the first wild-path entry only, as one array of rows per column.
        /// With no wild-path entry the grid keeps its previous value; runWildAnimations does not
        /// read it then, because wildPathSymbols stays empty.
        /// </summary>
        private void setDimensions(List<WildPathSideExperienceSymbolData> symbolsSideExperienceData)
        {
            existsWildPathSymbol = false;

            foreach (var reelSymbolData in symbolsSideExperienceData)
            {
                if (!reelSymbolData.isWildPathSymbol)
                    continue;
                existsWildPathSymbol = true;

                this.revieledSpecialSymbols = new bool[reelSymbolData.columns][];

                for (int row = 0; row < reelSymbolData.columns; row++)
                    this.revieledSpecialSymbols[row] = new bool[reelSymbolData.rows];

                break;
            }
        }

        public void RunWildPathAnimation(List<WildPathSideExperienceSymbolData> symbolsSideExperienceData, System.Action onWinEnd)
        {
            // Cleared for each run because runSpecialSymbolsAnimation appends to it and
            // runWildAnimations reads it.
            this.wildPathSymbols = new List<WildPathSideExperienceSymbolData>();

            setDimensions(symbolsSideExperienceData);

            Coroutine animationCoroutine = StartCoroutine(runMainAnimationRoutine(symbolsSideExperienceData, onWinEnd));
        }

        /// <summary>
        /// Each stage is awaited before the next starts. With the default values the timing is 2.3
        /// s of compass spin, five 0.05 s steps, a 1 s hold and then 0.1 s, so onWinEnd fires about
        /// 3.65 s after the start.
        /// </summary>
        private IEnumerator runMainAnimationRoutine(List<WildPathSideExperienceSymbolData> symbolsSideExperienceData, Action onWinEnd)
        {
            yield return StartCoroutine(runSpecialSymbolsAnimation(symbolsSideExperienceData));

            yield return StartCoroutine(runWildAnimations(symbolsSideExperienceData));

            yield return new WaitForSeconds(END_ANIMATION_DELAY);

            if (onWinEnd != null)
                onWinEnd();
        }

        private IEnumerator runSpecialSymbolsAnimation(List<WildPathSideExperienceSymbolData> symbolsSideExperienceData)
        {
            // The spin sound is started alongside and not awaited; it plays 0.2 s in while the
            // compasses spin.
            Coroutine spinCoroutine = StartCoroutine(spinSoundRoutine());
            foreach (WildPathSideExperienceSymbolData reelSymbolData in symbolsSideExperienceData)
            {
                if (reelSymbolData.isWildPathSymbol)
                {
                    GameObject specialSymbol = Instantiate(specialSymbolPrefab) as GameObject;
                    specialSymbol.transform.position = reelSymbolData.symbol.transform.position + new Vector3(0f, 0f, 4f);
                    reelSymbolData.symbol.gameObject.SetActive(false);
                    reelSymbolData.reelObject.addReelObject(specialSymbol);

                    CompassSymbolAnimationScript wildPathCompassScript = specialSymbol.GetComponent<CompassSymbolAnimationScript>();
                    wildPathCompassScript.setSpinAngle(reelSymbolData.degrees);
                    Coroutine animationCoroutine = StartCoroutine(wildPathCompassScript.startSymbolAnimation());
                    wildPathSymbols.Add(reelSymbolData);

                    reelSymbolData.reelObject.addReelObject(specialSymbol);

                }
            }
            // The compass coroutines run on their own; this stage waits a fixed ANIMATION_DURATION
            // instead of waiting for them to finish.
            yield return new WaitForSeconds(ANIMATION_DURATION);
        }

        private IEnumerator spinSoundRoutine()
        {
            yield return new WaitForSeconds(0.2f);
            if (this.existsWildPathSymbol)
            {
                AudioSource spinSoundSource = SoundManager.sharedManager().playEffectFromClip(this.symbolSpinSound);
            }
        }

        private IEnumerator runWildAnimations(List<WildPathSideExperienceSymbolData> symbolsSideExperienceData)
        {
            List<GameObject> objectsToRemove = new List<GameObject>();

            // Step i reveals the i-th swap target of every compass at the same time, so all paths
            // grow together; entries past index 4 are never reached.
            for (int i = 0; i < 5; i++)
            {
                foreach (var symbol in wildPathSymbols)
                {

                    if (symbol.wildSwapVectorShouldSwap.Count > i)
                    {
                        if (symbol.wildSwapVectorShouldSwap[i].shouldTransformToWild)
                        {
                            // Played for every entry flagged to transform, before the checks on
                            // whether its cell was already revealed or holds a symbol.
                            if (successfulTransformationSound != null)
                                SoundManager.sharedManager().playEffectAndBlockForInterval(successfulTransformationSound, SUCCESSFUL_TRANSFORMATION_SOUND_KEY, 3f);

                            var columnsAndRows = symbol.wildSwapVectorShouldSwap[i].columnAndRow;
                            var column = (int)columnsAndRows.x;
                            var row = (int)columnsAndRows.y;

                            if (!revieledSpecialSymbols[column][row])
                            {
                                Symbol dummySymbol = null;

                                // Finds the ordinary symbol at that cell. If several entries
                                // match, the last one wins, and a cell that holds only a wild-path
                                // symbol yields null.
                                foreach (WildPathSideExperienceSymbolData s in symbolsSideExperienceData)
                                {
                                    if (s.columnOnReels == column && s.rowOnReels == row && !s.isWildPathSymbol)
                                    {
                                        dummySymbol = s.symbol;
                                    }
                                }

                                if (dummySymbol != null)
                                {
                                    GameObject wildSymbolGlow = (GameObject)Instantiate(wildSymbolGlowPrefab);

                                    wildSymbolGlow.transform.position = dummySymbol.transform.position + new Vector3(0f, 0f, 4f);

                                    wildSymbolGlow.GetComponent<WildSymbolWildPathScript>().startWildAnimation();

                                    // Shrinks the symbol's x and y to zero over 0.25 s so the glow
                                    // shows in its place; the symbol is restored after the loop.
                                    GoTween tween = dummySymbol.gameObject.transform.scaleTo(0.25f, new Vector3(0f, 0f, 1f));
                                    Go.addTween(tween);

                                    objectsToRemove.Add(dummySymbol.gameObject);

                                    // Marked only when a symbol was found, so a cell with no
                                    // symbol can be tried again by a later compass or step.
                                    revieledSpecialSymbols[column][row] = true;

                                    symbol.reelObject.addReelObject(wildSymbolGlow);
                                }
                            }

                        }
                    }
                }
                yield return new WaitForSeconds(0.05f);
            }
            // After a one-second hold, every shrunk symbol is tweened back to full scale over 0.01
            // s.
            yield return new WaitForSeconds(1);
            foreach (var wild in objectsToRemove)
            {
                Go.addTween(wild.transform.scaleTo(0.01f, Vector3.one));
            }

        }
    }
}
