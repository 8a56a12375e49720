/*
 * Plays transition animations over symbols changed by the reel-change experience.
 * SetMachineSettings must be called before RunWildAnimation. For each symbol, it sets the wild
 * sprites, hides the symbol, and spawns the prefab keyed by the symbol's item name beside it. When
 * any spawned sprite clip finishes, the hidden symbols are shown again and all spawned animations
 * are destroyed. The completion callback fires a fixed delay after spawning, whether or not the
 * clips have ended.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace MelriRia
{
	public class ConstReelsChangedSideExperienceAnimationController : MonoBehaviour 
    {
        /// <summary>
        /// Parallel to itemNamesForAnimations: the name at index i selects the prefab at index i.
        /// </summary>
        public GameObject[] animationPrefabs;
        public string[] itemNamesForAnimations;
        public AudioClip m_transitionSound;

        private List<GameObject> addedWildSymbols;
        private List<Symbol> addedSymbols;
        private Dictionary<int, GameObject> softReelsSymbolsAppearanceAnimations;
        private Dictionary<string, GameObject> softReelsSymbolsTransitionAnimationsByKeyedAssetIdentifier;
        /// <summary>
        /// The wait in seconds between spawning the animations and calling onCompletion.
        /// </summary>
        private float transitionDelayAfterAnimation = 2f;
        private AudioSource animationLoopAudioSource;
        private MachineSettings machineSettings;
        
		void Awake () 
        {
            addedWildSymbols = new List<GameObject>();
            addedSymbols = new List<Symbol>();
            softReelsSymbolsAppearanceAnimations = new Dictionary<int, GameObject>();
            softReelsSymbolsTransitionAnimationsByKeyedAssetIdentifier = new Dictionary<string, GameObject>();


            // Add throws on a repeated name, and a prefab array shorter than the name array throws
            // IndexOutOfRangeException.
            for (int i = 0; i < itemNamesForAnimations.Length; i++)
            {
                softReelsSymbolsTransitionAnimationsByKeyedAssetIdentifier.Add(itemNamesForAnimations[i], animationPrefabs[i]);
            }
		}

        public void RunWildAnimation(List<ConstReelsChangedDuringFreeSpinsSymbolData> symbolsList, Action onCompletion)
        {
            Coroutine routine = StartCoroutine(transformTowildAnimation(symbolsList, onCompletion));
            
        }

        IEnumerator transformTowildAnimation(List<ConstReelsChangedDuringFreeSpinsSymbolData> symbolsList, Action onCompletion)
        {
            foreach (ConstReelsChangedDuringFreeSpinsSymbolData symbol in symbolsList)
            {
                List<string> symbolSpriteNames = machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames(OddsData.SYMBOLS.WILD);
                symbol.symbol.setSymbol(10, symbolSpriteNames, machineSettings.HEIGHT_CONFIGURATION);
                symbol.symbol.gameObject.SetActive(false);
                addedSymbols.Add(symbol.symbol);
                // The lookup throws KeyNotFoundException for an item name that was not configured
                // in the inspector arrays.
                GameObject transformationAnimation = Instantiate(softReelsSymbolsTransitionAnimationsByKeyedAssetIdentifier[symbol.resultSymbolData.itemIdentifier]) as GameObject;
                SoundManager.sharedManager().playEffectAndBlockForInterval(m_transitionSound, "ConstReelsChangedSideExperience", 0.3f);
                // break skips the remaining symbols, but the wait and the callback below still
                // run.
                if(transformationAnimation == null)
                {
                    LogManager.sharedManager.LogError("ConstReelsChangedSideExperienceAnimationController transformationAnimation is null");
                    break;
                }

                // Each animation's handler resets everything, so the first clip to finish restores
                // all hidden symbols and destroys every spawned animation.
                transformationAnimation.GetComponent<tk2dSpriteAnimator>().AnimationCompleted += (spriteAnimator, clip) => {
                    resetAnimations();
                    destroyWildSymbols();
                    
                };

                transformationAnimation.transform.parent = symbol.symbol.transform.parent;
                transformationAnimation.transform.position = symbol.symbol.transform.position + new Vector3(0, 0, 4);

                symbol.symbol.gameObject.SetActive(false);
                addedSymbols.Add(symbol.symbol);
                addedWildSymbols.Add(transformationAnimation);
            }
            // The delay is fixed and does not wait for the clips' AnimationCompleted events.
            yield return new WaitForSeconds(transitionDelayAfterAnimation);
            if (onCompletion != null)
            {
                onCompletion();
            }

        }
        public void SetMachineSettings(MachineSettings machineSettings)
        {
            this.machineSettings = machineSettings;

        }
        public void destroyWildSymbols()
        {
            foreach (GameObject wildSymbol in this.addedWildSymbols)
            {
                Destroy(wildSymbol);
            }
        }


        /// <summary>
        /// Shows every symbol hidden by transformTowildAnimation again, stops any looping sound,
        /// and empties the list.
        /// </summary>
        public void resetAnimations()
        {

            foreach (Symbol symbol in this.addedSymbols)
            {
                symbol.gameObject.SetActive(true);
            }
            if (animationLoopAudioSource != null)
            {
                SoundManager.sharedManager().StopEffectLooped(animationLoopAudioSource);
                animationLoopAudioSource = null;
            }
            addedSymbols.Clear();
        }
    }
}
