/*
 * Spawns sticky symbol objects over reel symbols, records them in a column-by-row grid, and
 * finishes each batch with a coroutine that may hand control to a respin animator.
 * SetMachineSettings and setReelSystemForAnimation must run before RunStickySymbolsAnimation,
 * which reads the side configuration and writes into the grid. RunStickySymbolsAnimation walks the
 * batch, creating stickies, shine effects and respin targets and setting end-of-experience state,
 * then starts finishAnimationRoutineForSticky. That routine either passes the targets, grid,
 * shines and onCompletion to the respin animator, or waits, cleans up shines and invokes
 * onCompletion itself. The grid persists across batches, so later batches can reuse objects placed
 * earlier.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using A;
namespace MelriRia
{
    public class FieryPhoenixStickyAnimationController : MonoBehaviour, IStickySymbolAnimator
    {
        /// <summary>
        /// Optional; when null, no shine effect is created or cleaned up.
        /// </summary>
        public GameObject stickyAdditionPrefab;
        
        [Serializable]
        public struct PrefabsToNames
        {
            public GameObject prefabForSticky;
            public List<string> symbolsForPrefab;
        }

        /// <summary>
        /// Maps prefabs to symbol names; a sticky symbol is instantiated from the prefab whose list
        /// contains its name.
        /// </summary>
        public List<PrefabsToNames> stickySymbolsPrefabs;

        List<GameObject> symbols = new List<GameObject>( );
        List<GameObject> stickyAdditions = new List<GameObject>( );
        List<GameObject> respinTargets = new List<GameObject>( );

        MachineSettings machineSettings;
        List<Symbol> stickySymbols;
        /// <summary>
        /// Indexed [column][row], allocated once by setReelSystemForAnimation and never cleared, so
        /// each cell holds the last sticky placed there across all batches.
        /// </summary>
        GameObject[][] symbolsForAnimationGameObjects;
        /// <summary>
        /// Set by any batch entry that ends the experience and read by the finishing coroutine,
        /// which clears it at its end.
        /// </summary>
        bool shouldEndExperience;

        GameObject respinAnimatorGameObject;
        SideExperiencesConfiguration sideConfiguration;

        /// <summary>
        /// True when this batch instantiated at least one sticky, which adds a one-second wait
        /// before completion.
        /// </summary>
        bool instantiatedStickyWithNoTransofrmation = false;
        /// <summary>
        /// Win amount handed to the respin animator; the last ending entry in a batch sets it, and
        /// the finishing coroutine resets it to 0.
        /// </summary>
        long winFromBigAnimation = 0;

        void Awake()
        {
            stickySymbols = new List<Symbol>( );
        }

        public void SetMachineSettings(MachineSettings machineSettings)
        {
            this.machineSettings = machineSettings;
            sideConfiguration = this.machineSettings.data.sideExperiencesConfiguration;
            if (sideConfiguration.hasRespinSideExperience)
            {
                // GameObject.Find only finds active scene objects, so the respin animator must be
                // active by the time settings are applied.
                respinAnimatorGameObject = GameObject.Find(j.afs(67946));
            }
        }

        public void RunStickySymbolsAnimation(List<StickySymbolsSideExperienceSymbolData> symbolsList, Action onCompletion)
        {
            instantiatedStickyWithNoTransofrmation = false;
            foreach(StickySymbolsSideExperienceSymbolData ssesd in symbolsList)
            {
                // Column 0 entries never get a sticky; they can only flag the end of the
                // experience.
                if (ssesd.column == 0)
                {
                    if (ssesd.shouldEndExperience)
                    {
                        shouldEndExperience = true;
                    }
                }
                else
                {
                    if (ssesd.shouldBecomeSticky)
                    {
                        GameObject sticky = null;
                        foreach (PrefabsToNames p in stickySymbolsPrefabs)
                        {
                            foreach (string s in p.symbolsForPrefab)
                            {
                                if (ssesd.symbolName.Equals(s))
                                {
                                    instantiatedStickyWithNoTransofrmation = true;
                                    sticky = Instantiate(p.prefabForSticky);
                                }
                            }
                        }
                        // Places the sticky at the reel symbol's position moved 4 units along z,
                        // e.g. a symbol at (1, 2, 0) gives (1, 2, 4).
                        sticky.transform.position = ssesd.symbol.transform.position + (new Vector3(0, 0, 4.0f));
                        symbolsForAnimationGameObjects[ssesd.column][ssesd.row] = sticky;
                        if (stickyAdditionPrefab != null)
                        {
                            if (!sideConfiguration.hasRespinSideExperience || ssesd.column != 0)
                            {
                                GameObject newShine = Instantiate(stickyAdditionPrefab);
                                newShine.transform.position = sticky.transform.position;
                                stickyAdditions.Add(newShine);
                                newShine.GetComponentInChildren<FieryPhoenixPurpleShineScript>().startAnimation();
                            }
                        }
                        // Stickies of the configured left-column respin symbol become targets for
                        // the respin animator at the end of the experience.
                        if (sideConfiguration.hasRespinSideExperience)
                        {
                            if (ssesd.symbolName.Equals(sideConfiguration.respinSymbolForLeftColumn) && ssesd.column != 0)
                            {
                                respinTargets.Add(sticky);
                            }
                        }
                    }
                    // Runs after the sticky step, so an entry that became sticky in this batch
                    // already has its grid cell set; otherwise the cell from an earlier batch is
                    // used.
                    if (ssesd.shouldChangeSymbolForAnimation)
                    {
                        IAnimatedSymbol toset = null;
                        foreach (PrefabsToNames p in stickySymbolsPrefabs)
                        {
                            foreach (string s in p.symbolsForPrefab)
                            {
                                if (s.Equals(ssesd.symbolName))
                                {
                                    toset = (IAnimatedSymbol)symbolsForAnimationGameObjects[ssesd.column][ssesd.row].GetComponent(typeof(IAnimatedSymbol));
                                    ssesd.symbol.setAnimatedSymbol(toset);
                                }
                            }
                        }
                    }
                    // Attaches the grid object to the reel object and keeps the entry's win amount
                    // for the respin animator.
                    if (ssesd.reelObject != null && ssesd.shouldEndExperience)
                    {
                        ssesd.reelObject.addReelObject(symbolsForAnimationGameObjects[ssesd.column][ssesd.row]);
                        winFromBigAnimation = ssesd.winAmount;
                        shouldEndExperience = true;
                    }
                }
            }
            
            // Started after the whole batch is processed, so the routine sees every flag and list
            // set above.
            Coroutine theNow = StartCoroutine(finishAnimationRoutineForSticky(onCompletion));
        }

        IEnumerator finishAnimationRoutineForSticky(Action onCompletion)
        {
            bool executeCompletiononEnd = true;
            // With respin and an ending batch, the respin animator receives onCompletion and this
            // routine does not invoke it.
            if(sideConfiguration.hasRespinSideExperience)
            {
                if (shouldEndExperience)
                {
                    executeCompletiononEnd = false;
                    IRespinAnimator rspin = (IRespinAnimator)respinAnimatorGameObject.GetComponent(typeof(IRespinAnimator));
                    yield return StartCoroutine(rspin.runEndOfExperienceFromStickyExperience(respinTargets, symbolsForAnimationGameObjects, onCompletion, winFromBigAnimation, stickyAdditions));
                    // Assigning new lists leaves the lists handed to the respin animator untouched
                    // while clearing state for the next batch.
                    respinTargets = new List<GameObject>( );
                    stickyAdditions = new List<GameObject>( );
                }
            }
            winFromBigAnimation = 0;
            if(instantiatedStickyWithNoTransofrmation)
            {
                yield return StartCoroutine(delayForAnimation( ));
            }
            // Shines are cleaned up here only without a respin experience and when the batch ends
            // the experience; with respin, the ending batch hands them to the respin animator, and
            // a non-ending batch leaves them in place for later batches.
            if (stickyAdditionPrefab != null && !sideConfiguration.hasRespinSideExperience && shouldEndExperience)
            {
                foreach (GameObject g in stickyAdditions)
                {
                    g.GetComponent<StickySymbolSideExperienceAdditionalGraphicsScript>( ).endAnimation( );
                    Destroy(g);
                }
                stickyAdditions.Clear( );
            }
            // Reset after the shine-cleanup check above, so that check sees this run's value.
            shouldEndExperience = false;
            if (onCompletion != null && executeCompletiononEnd)
            {
                onCompletion.Invoke( );
            }
        }
        
        IEnumerator delayForAnimation()
        {
            yield return new WaitForSeconds(1.0f);
        }

        public void setReelSystemForAnimation(ReelSystem reelSystem)
        {
            if (symbolsForAnimationGameObjects == null)
            {
                // Allocates only on the first call; later calls keep the existing grid even for a
                // different reel system.
                symbolsForAnimationGameObjects = new GameObject[reelSystem.numberOfReels][];
                for (int i = 0; i < reelSystem.numberOfReels; i++)
                {
                    // Every column gets the row count of reel 0, so all reels are taken to have
                    // that many symbols.
                    symbolsForAnimationGameObjects[i] = new GameObject[reelSystem.reelsList[0].symbolList.Count];
                }
            }
        }

        /// <summary>
        /// Returns the live grid, not a copy, so changes made through it affect this controller.
        /// </summary>
        public GameObject[][] getSymbolsForAnimations
        {
            get
            {
                return symbolsForAnimationGameObjects;
            }
        }
    }
}
