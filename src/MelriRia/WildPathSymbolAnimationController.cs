/*
 * Plays a two-phase wild-path sequence over a set of reel symbols, then calls onWinEnd.
 * RunWildPathAnimation resets listOfWilds, sizes the shouldReplaceWildsInColumn grid and starts
 * runMainAnimationRoutine, which runs the two phases in order. The first phase covers each
 * wild-path symbol with a spinning compass overlay, records it in listOfWilds and waits 2.3
 * seconds. The second phase walks up to five swap steps per wild, glowing and shrinking the
 * non-wild symbol at each target cell once, then scales the shrunk symbols back. The grid and
 * listOfWilds are shared between the phases, so the first must finish before the second reads
 * them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class WildPathSymbolAnimationController : MonoBehaviour , IWildPathAnimationController
    {
        private const string SUCCESSFUL_TRANSFORMATION = "successfulTransformation";
        public GameObject specialSymbolPrefab;
        public GameObject wildSymbolGlowPrefab;
        /// <summary>
        /// Filled by runSpecialSymbolsAnimation and walked by runWildAnimations.
        /// </summary>
        private List<WildPathSideExperienceSymbolData> listOfWilds;
        /// <summary>
        /// Indexed [column][row]; a true cell was already turned wild in this run, so later swap
        /// steps aimed at it are skipped.
        /// </summary>
        private bool[][] shouldReplaceWildsInColumn;

        public AudioClip symbolSpinSound;
        public AudioClip successfulTransformationSound;

        private bool isAnyWild;

        /// <summary>
        /// Sizes the grid from the first wild-path entry, so columns 5 and rows 3 give five arrays
        /// of three false cells. With no wild entry, isAnyWild stays false and the grid is not
        /// rebuilt, but listOfWilds then stays empty and the grid is never read.
        /// </summary>
        private void setDimensions(List<WildPathSideExperienceSymbolData> symbolsSideExperienceData)
        {
            this.isAnyWild = false;

            foreach (WildPathSideExperienceSymbolData sideSymbol in symbolsSideExperienceData)
            {
                if (sideSymbol.isWildPathSymbol)
                {
                    this.isAnyWild = true;
                    shouldReplaceWildsInColumn = new bool[sideSymbol.columns][];
                    for (int i = 0; i < sideSymbol.columns; i++)
                    {
                        shouldReplaceWildsInColumn[i] = new bool[sideSymbol.rows];

                    }
                    break;
                }
            }
        }

        public void RunWildPathAnimation(List<WildPathSideExperienceSymbolData> symbolsSideExperienceData, Action onWinEnd)
        {
            listOfWilds = new List<WildPathSideExperienceSymbolData>();

            // Must run before the coroutine starts, because runWildAnimations indexes the grid
            // this builds.
            setDimensions(symbolsSideExperienceData);

            Coroutine runMainAnimation = StartCoroutine(runMainAnimationRoutine(symbolsSideExperienceData, onWinEnd));
        }

        IEnumerator runMainAnimationRoutine(List<WildPathSideExperienceSymbolData> symbolsSideExperienceData, Action onWinEnd)
        {
            // Both phases are yielded, so the swaps start only after the special-symbol phase,
            // including its 2.3-second wait, has ended.
            yield return StartCoroutine(runSpecialSymbolsAnimation(symbolsSideExperienceData));

            yield return StartCoroutine(runWildAnimations(symbolsSideExperienceData));

            if (onWinEnd != null)
            {
                onWinEnd();
            }
        }

        IEnumerator runSpecialSymbolsAnimation(List<WildPathSideExperienceSymbolData> symbolsSideExperienceData)
        {
            // The sound coroutine runs alongside the loop instead of being awaited; it uses
            // isAnyWild, which setDimensions already set.
            Coroutine playSoundRoutine = StartCoroutine(spinSoundRoutine());

            foreach (WildPathSideExperienceSymbolData dataSymbol in symbolsSideExperienceData)
            {
                if (dataSymbol.isWildPathSymbol)
                {
                    GameObject wildSymbolOverlay = (GameObject)Instantiate(specialSymbolPrefab);
                    // The overlay sits four units further along z than the symbol, and the symbol
                    // is hidden so the overlay takes its place.
                    wildSymbolOverlay.transform.position = dataSymbol.symbol.transform.position + new Vector3(0, 0, 4);
                    dataSymbol.symbol.gameObject.SetActive(false);
                    dataSymbol.reelObject.addReelObject(wildSymbolOverlay);
                    CompassSymbolAnimationScript animationScript = wildSymbolOverlay.GetComponent<CompassSymbolAnimationScript>();
                    // Each compass spins to the angle stored in its entry's degrees.
                    animationScript.setSpinAngle(dataSymbol.degrees);
                    Coroutine spinCoroutine = StartCoroutine(animationScript.startSymbolAnimation());
                    listOfWilds.Add(dataSymbol);
                    dataSymbol.reelObject.addReelObject(wildSymbolOverlay);
                }
            }

            // The compass spin coroutines are not awaited; this fixed wait is what gives them time
            // to play.
            yield return new WaitForSeconds(2.3f);

        }

        IEnumerator spinSoundRoutine()
        {
            yield return new WaitForSeconds(.2f);

            if (isAnyWild)
            {
                SoundManager.sharedManager().playEffectFromClip(symbolSpinSound);
            }
        }

        IEnumerator runWildAnimations(List<WildPathSideExperienceSymbolData> symbolsSideExperienceData)
        {
            List<GameObject> listOfScaledSymbols = new List<GameObject>();

            // Step i goes from 0 to 4, and in each step every wild takes its i-th swap if it has
            // one, so all wilds advance together with 0.05 seconds between steps. Swap entries
            // past the fifth are never processed.
            for (int i = 0; i < 5; i++)
            {
                foreach (WildPathSideExperienceSymbolData dataSymbol in this.listOfWilds)
                {
                    if (dataSymbol.wildSwapVectorShouldSwap.Count > i)
                    {
                        if (dataSymbol.wildSwapVectorShouldSwap[i].shouldTransformToWild)
                        {
                            // Plays for each swap flagged to transform, even when the cell was
                            // already converted or no symbol matches.
                            SoundManager.sharedManager().playEffectAndBlockForInterval(successfulTransformationSound, SUCCESSFUL_TRANSFORMATION, 3);

                            Vector2 location = dataSymbol.wildSwapVectorShouldSwap[i].columnAndRow;

                            // columnAndRow holds the column in x and the row in y, truncated to
                            // int.
                            int column = (int)location.x;
                            int row = (int)location.y;

                            if (!this.shouldReplaceWildsInColumn[column][row])
                            {
                                Symbol symbolToTransform = null;

                                // If several non-wild entries share the cell, the last match wins.
                                foreach (WildPathSideExperienceSymbolData dataSymbolLoc in symbolsSideExperienceData)
                                {
                                    if (dataSymbolLoc.columnOnReels == column && dataSymbolLoc.rowOnReels == row && !dataSymbolLoc.isWildPathSymbol)
                                    {
                                        symbolToTransform = dataSymbolLoc.symbol;
                                    }
                                }

                                if (symbolToTransform != null)
                                {
                                    GameObject wildSymbolOverlay = (GameObject)Instantiate(wildSymbolGlowPrefab);
                                    wildSymbolOverlay.transform.position = symbolToTransform.transform.position + new Vector3(0, 0, 4);
                                    wildSymbolOverlay.GetComponent<WildSymbolWildPathScript>().startWildAnimation();

                                    // Shrinks the symbol's x and y to zero over 0.25 seconds so
                                    // the glow overlay shows in its place.
                                    GoTween symbolScaleTween = symbolToTransform.gameObject.transform.scaleTo(.25f, new Vector3(0, 0, 1), false);
                                    Go.addTween(symbolScaleTween);

                                    listOfScaledSymbols.Add(symbolToTransform.gameObject);

                                    this.shouldReplaceWildsInColumn[column][row] = true;
                                    // The glow overlay is attached to the reel of the wild that
                                    // caused the swap, not to the target symbol's reel.
                                    dataSymbol.reelObject.addReelObject(wildSymbolOverlay);

                                }
                                
                            }

                        }
                    }
                }

                yield return new WaitForSeconds(.05f);
            }

            // After one second the shrunk symbols snap back to full scale in 0.01 seconds. The
            // routine returns right after adding these tweens, so onWinEnd can run before they
            // finish.
            yield return new WaitForSeconds(1);

            foreach (GameObject scaledObject in listOfScaledSymbols)
            {
                GoTween scaleTween = scaledObject.transform.scaleTo(.01f, Vector3.one, false);
                Go.addTween(scaleTween);
            }

        }
    }
}
