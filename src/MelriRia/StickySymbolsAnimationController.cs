/*
 * Plays the on-reel visuals for sticky symbols. For each symbol data entry, it spawns an animated
 * copy from the prefab mapped to that symbol name, places it over the reel symbol and stores it in
 * a column-by-row grid. It can also add extra graphics and sounds. SetMachineSettings must run
 * first for the configuration lookups. setReelSystemForAnimation must run before
 * RunStickySymbolsAnimation, which indexes the grid it builds. A coroutine then either hands the
 * end of the run to the respin animation controller, which receives the completion callback, or
 * waits and calls that callback itself.
 */
using System;
using MelriRia;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class StickySymbolsAnimationController : MonoBehaviour, IStickySymbolAnimator
    {
        /// <summary>
        /// Maps one prefab to every symbol name that uses it. Names are compared with exact string
        /// equality against StickySymbolsSideExperienceSymbolData.symbolName.
        /// </summary>
        [Serializable]
        public struct PrefabsToNames
        {
            public GameObject prefabForSticky;
            public List<string> symbolsForPrefab;
        }
        /// <summary>
        /// When null, no addition graphics are created, and the end-of-run destroy loop is skipped
        /// as well.
        /// </summary>
        public GameObject stickyAdditionPrefab;
        public List<PrefabsToNames> stickySymbolsPrefabs;

        private MachineSettings machineSettings;
        /// <summary>
        /// Indexed as [column][row]. It keeps its objects between calls, so a later call can reuse
        /// an object placed by an earlier one.
        /// </summary>
        private GameObject[][] stickySymbolsGameObjects;
        private List<GameObject> allAdditionalGraphics = new List<GameObject>();
        /// <summary>
        /// Addition graphics from this run. They are passed to the respin controller, or ended and
        /// destroyed in finishAnimationRoutineForSticky, depending on configuration.
        /// </summary>
        private List<GameObject> respinAdditionalGraphics = new List<GameObject>();
        private List<GameObject> respinningSymbols = new List<GameObject>();
        private List<Symbol> symbols;
        private GameObject respinAnimationHolder;
        /// <summary>
        /// Set when an entry ends the experience on a reel. It is read and cleared by the finishing
        /// coroutine.
        /// </summary>
        private bool respinAdditionAnimation = false;
        private SideExperiencesConfiguration sideConfiguration;
        /// <summary>
        /// True only if at least one sticky prefab was instantiated during the current call. It
        /// controls the one-second wait before completion.
        /// </summary>
        private bool shouldRunAnimation;
        private long winAmount;

        private void Awake()
        {
            symbols = new List<Symbol>();
        }

        public void SetMachineSettings(MachineSettings machineSettings)
        {
            this.machineSettings = machineSettings;
            sideConfiguration = this.machineSettings.data.sideExperiencesConfiguration;
            if (sideConfiguration.hasRespinSideExperience)
            {
                // The respin controller is located by this scene object name. Only machines with
                // the respin side experience need it.
                respinAnimationHolder = GameObject.Find("RespinAnimationObject");
            }
        }
        public void RunStickySymbolsAnimation(List<StickySymbolsSideExperienceSymbolData> symbolsList, Action onCompletion)
        {
            // Cleared on every call, so the wait reflects only this batch of symbols.
            shouldRunAnimation = false;
            
            foreach (StickySymbolsSideExperienceSymbolData symbolData in symbolsList)
            {
                if (symbolData.shouldBecomeSticky)
                {
				    // Chosen once per sticky entry. The same loop value is used for the symbol
				    // sound and for the addition sound.
				    int soundLoop = machineSettings.data.normalSoundLoop ? Utils.SFXLOOP : 0;
                    GameObject symbolForAnimation = null;
                    // Scans every prefab list. A name found in several lists gets an instance from
                    // each, and the variable keeps the last one.
                    foreach (PrefabsToNames names in stickySymbolsPrefabs)
                    {
                        foreach (string stickySymbol in names.symbolsForPrefab)
                        {
                            if (symbolData.symbolName.Equals(stickySymbol))
                            {
                                shouldRunAnimation = true;
                                symbolForAnimation = (GameObject)Instantiate(names.prefabForSticky);
                                symbolForAnimation.GetComponent<tk2dSpriteAnimator>().Play();
                                SoundManager.sharedManager().playEffectAndBlockForInterval(symbolForAnimation.GetComponent<AnimatedStickySideExperienceSymbol>().symbolSound, soundLoop, 0.5f);
                            }
                        }
                    }

                    // Placed at the reel symbol's position shifted by 4 on z, so it draws in a
                    // separate depth from the reel symbol it covers.
                    symbolForAnimation.transform.position = symbolData.symbol.transform.position + new Vector3(0, 0, 4);
                    // symbolData.column selects the outer array and row the inner one. This is the
                    // same layout setReelSystemForAnimation allocates.
                    stickySymbolsGameObjects[symbolData.column][symbolData.row] = symbolForAnimation;
                    if (stickyAdditionPrefab != null)
                    {
                        // With the respin experience on, column 0 gets no addition graphics. Every
                        // other column still does.
                        if (!sideConfiguration.hasRespinSideExperience || symbolData.column != 0)
                        {
                            GameObject experienceAnimationGraphics = (GameObject)Instantiate(stickyAdditionPrefab);
                            AudioClip additionSound = experienceAnimationGraphics.GetComponentInChildren<SoundHolder>().sound;
                            if (additionSound != null)
                            {
                                SoundManager.sharedManager().playEffectAndBlockForInterval(additionSound, soundLoop, 0.5f);
                            }

                            experienceAnimationGraphics.transform.position = symbolForAnimation.transform.position;
                            respinAdditionalGraphics.Add(experienceAnimationGraphics);
                            experienceAnimationGraphics.GetComponent<StickySymbolSideExperienceAdditionalGraphicsScript>()
                                .startAnimation();
                        }
                    }
                    // Sticky symbols matching the configured left-column respin symbol are
                    // collected for the respin controller's end-of-experience routine.
                    if (sideConfiguration.hasRespinSideExperience)
                    {
                        if (symbolData.symbolName.Equals(sideConfiguration.respinSymbolForLeftColumn))
                        {
                            respinningSymbols.Add(symbolForAnimation);
                        }
                    }
                }
                // Hands the animated component of the object already stored at this cell to the
                // reel Symbol. This lets the reel play the sticky animation in place of its own.
                if (symbolData.shouldChangeSymbolForAnimation)
                {
                    IAnimatedSymbol symbol = null;
                    foreach (PrefabsToNames names in stickySymbolsPrefabs)
                    {
                        foreach (string stickySymbol in names.symbolsForPrefab)
                        {
                            if (stickySymbol.Equals(symbolData.symbolName))
                            {
                                // Reads the grid at this cell. The object there may have come from
                                // this call or from an earlier one.
                                symbol = (IAnimatedSymbol)stickySymbolsGameObjects[symbolData.column][symbolData.row].GetComponent(typeof(IAnimatedSymbol));
                                symbolData.symbol.setAnimatedSymbol(symbol);
                            }
                        }
                    }
                }
                // An entry with a reel and the end flag attaches its stored object to that reel.
                // The entry's win amount is then kept for the respin controller. If several
                // entries qualify, the last one's amount wins.
                if (symbolData.reelObject != null && symbolData.shouldEndExperience)
                {
                    symbolData.reelObject.addReelObject(stickySymbolsGameObjects[symbolData.column][symbolData.row]);
                    winAmount = symbolData.winAmount;
                    respinAdditionAnimation = true;
                }
            }

            // Completion runs in a coroutine so the respin hand-off and the delay can span frames.
            StartCoroutine(finishAnimationRoutineForSticky(onCompletion));
        }

        /// <summary>
        /// Calls onCompletion here only when the respin controller was not given it. finalflag
        /// tracks that, so the callback fires once.
        /// </summary>
        IEnumerator finishAnimationRoutineForSticky(Action onCompletion)
        {
            bool finalflag = true;
            if (sideConfiguration.hasRespinSideExperience && respinAdditionAnimation)
            {
                finalflag = false;
                RespinAnimationController RespinControl = respinAnimationHolder.GetComponent<RespinAnimationController>();
                // Waits for the respin routine to finish. The collected lists are then replaced
                // with new ones rather than cleared, because the routine was given the old list
                // objects.
                yield return StartCoroutine(RespinControl.runEndOfExperienceFromStickyExperience(respinningSymbols, stickySymbolsGameObjects, onCompletion, winAmount, respinAdditionalGraphics));
                respinningSymbols = new List<GameObject>();
                respinAdditionalGraphics = new List<GameObject>();
            }

            // Cleared here; the check below uses the value captured before clearing.
            bool experienceEnded = respinAdditionAnimation;
            respinAdditionAnimation = false;
            winAmount = 0;

            // Adds a fixed one-second pause whenever this call spawned a sticky prefab, before any
            // cleanup or callback.
            if (shouldRunAnimation)
            {
                yield return StartCoroutine(delayForAnimation());
            }
            // Cleanup of addition graphics happens here only without the respin experience and
            // only when the run ended. Otherwise the graphics stay on screen across spins.
            if (stickyAdditionPrefab != null && !sideConfiguration.hasRespinSideExperience && experienceEnded)
            {
                foreach (GameObject animationObject in respinAdditionalGraphics)
                {
                    animationObject.GetComponent<StickySymbolSideExperienceAdditionalGraphicsScript>().endAnimation();
                    Destroy(animationObject);
                }
                respinAdditionalGraphics.Clear();
            }
            if (onCompletion != null && finalflag)
            {
                onCompletion();
            }
        }

        IEnumerator delayForAnimation()
        {
            yield return new WaitForSeconds(1f);
        }

        /// <summary>
        /// Allocates the grid only once, on the first call. Later calls with a different reel
        /// system keep the first dimensions.
        /// </summary>
        public void setReelSystemForAnimation(ReelSystem reelSystem)
        {
            if (stickySymbolsGameObjects == null)
            {
                stickySymbolsGameObjects = new GameObject[reelSystem.numberOfReels][];
                for (int i = 0; i < reelSystem.numberOfReels; i++)
                {
                    // Every column gets the row count of the first reel. For example, 5 reels with
                    // 3 symbols each give a 5×3 grid.
                    stickySymbolsGameObjects[i] = new GameObject[reelSystem.reelsList[0].symbolList.Count];
                }
            }
        }

        public GameObject[][] getSymbolsForAnimations
        {
            get { return stickySymbolsGameObjects; }
        }
    }
}
