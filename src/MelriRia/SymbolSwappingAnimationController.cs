/*
 * Animates symbols swapping into their replacements, choosing a style from the first entry's
 * swappingMethod. For UNIFORM and NON_UNIFORM, each symbol to change gets a delayed transition
 * effect, plays its swapping object's animation and sound, and cross-fades inside one GoTweenFlow;
 * when the flow ends, the swapping objects are destroyed after half a second and onCompletion
 * runs. For SINGULAR, each symbol fades, switches to its end symbol's first sprite and fades back
 * beside a temporary effect, and only the last symbol's fade-in returns control, after a short
 * delay. SetMachineSettings must be called before a SINGULAR swap, because sprite names are read
 * from it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;


namespace MelriRia
{
	public class SymbolSwappingAnimationController : MonoBehaviour
	{
		public GameObject transitionPrefab; 
		public GameObject singularTransitionPrefab;
        public AudioClip singularTransitionSound;
        /// <summary>
        /// Filled by the uniform branch and emptied in its flow's completion handler.
        /// </summary>
        private List<GameObject> gameObjectsToDestroy;

		private MachineSettings machineSettings;

		void Awake()
		{
			gameObjectsToDestroy = new List<GameObject>();
		}

		public void SetMachineSettings(MachineSettings machineSettings)
		{																																																						
			this.machineSettings = machineSettings;
		}

		/// <summary>
		/// The whole list uses the first entry's method; an empty list gives NONE, which matches
		/// neither branch, so nothing plays.
		/// </summary>
		e_swappingMethod getSymbolSwappingMethod(List<SymbolSwappingSideExperienceSymbolData> symbolsList)
		{
			if(symbolsList.Count > 0)
			{
				return symbolsList[0].swappingMethod;
			}
			else
			{
				return e_swappingMethod.NONE;
			}
		}

		public void RunSymbolSwappingAnimation(List<SymbolSwappingSideExperienceSymbolData> symbolsList, Action onCompletion)
		{
			e_swappingMethod e_swapping_method = getSymbolSwappingMethod(symbolsList);

			if(e_swapping_method.Equals(e_swappingMethod.NON_UNIFORM) || e_swapping_method.Equals(e_swappingMethod.UNIFORM)) {
			
				GoTweenFlow tweenFlow = new GoTweenFlow();
				foreach(SymbolSwappingSideExperienceSymbolData data in symbolsList)
				{
					if(data.shouldChangeSymbol) {
						// Get the sprite of the symbol to which we need to transition
						GameObject currentSymbol = data.swappingSymbol;

						if(transitionPrefab != null)
						{
							// The effect spawns half a second later, matching the 0.5 s insert
							// time of the fades.
							StartCoroutine(runTransitionOnPosition(currentSymbol.transform.position));
						}
						
						gameObjectsToDestroy.Add(currentSymbol);

						currentSymbol.GetComponent<tk2dSpriteAnimator>().Play();

						if(currentSymbol.GetComponent<SoundHolder>() != null)
						{
							SoundManager.sharedManager().playEffectFromClip(currentSymbol.GetComponent<SoundHolder>().sound);
						}

						// tween it with GoKit to give it a fade-kind of effect
						GoTween tweenFadeOut = data.symbol.sprite.GetComponent<tk2dSprite>().Fade(0.5f, 1);
						GoTween tweenFadeIn = currentSymbol.GetComponent<tk2dSprite>().Fade(0.5f, 0);

						// Both tweens are inserted at 0.5 s, so every changed symbol's fades run
						// together within the flow.
						tweenFlow.insert(0.5f, tweenFadeOut);
						tweenFlow.insert(0.5f, tweenFadeIn);
					}
				}

				tweenFlow.setOnCompleteHandler ((tweenRef) => {
					foreach (var gameObjectToDestroy in gameObjectsToDestroy)
					{
						// The delay keeps each swapping object alive for half a second after the
						// flow ends.
						UnityEngine.Object.Destroy(gameObjectToDestroy, 0.5f);
					}
					gameObjectsToDestroy.Clear();
					if(onCompletion != null) {
						onCompletion();
					}
				});
				tweenFlow.play();
			}
			else if(e_swapping_method.Equals(e_swappingMethod.SINGULAR))
			{
				foreach(SymbolSwappingSideExperienceSymbolData data in symbolsList)
				{
                   if(singularTransitionSound != null)
                    {
                        SoundManager.sharedManager().playEffectAndBlockForInterval(singularTransitionSound, "PanelResults_GoodLuck", 1);
                    }
					tk2dSprite symbolSprite = data.symbol.GetComponentInChildren<tk2dSprite>();

					List<string> symbolSpriteNames = 
						machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames ((OddsData.SYMBOLS)Enum.Parse (typeof(OddsData.SYMBOLS), data.endSymbol));

						GoTweenChain tweenChain = new GoTweenChain();
						GoTween fadeOutTween = symbolSprite.Fade(0.75f, 0);
						// The sprite is switched between the two fades of the chain, after the
						// first fade completes.
						fadeOutTween.setOnCompleteHandler ((tween) => {
							symbolSprite.SetSprite (symbolSpriteNames[0]);
						});

						GoTween fadeInTween = symbolSprite.Fade(0.75f, 1);
						// All fades run together, so control goes back once, when the last one ends.
						if (data == symbolsList[symbolsList.Count - 1]) {
							fadeInTween.setOnCompleteHandler ((tween) => {
								StartCoroutine (delayGivingBackControlRoutine (onCompletion));
							});
						}

						tweenChain.append(fadeOutTween).append(fadeInTween);

						GameObject singularTransition = UnityEngine.Object.Instantiate(singularTransitionPrefab);
						// The effect sits at the symbol's position offset by +4 on z and is
						// destroyed 1.7 s after creation.
						singularTransition.transform.position = data.symbol.transform.position + new Vector3(0, 0, 4);
						singularTransition.GetComponent<SymbolSwappingSingularAnimationScript>().startAnimation();
						UnityEngine.Object.Destroy(singularTransition, 1.7f);
					

						tweenChain.play();
				}
			}
			
		}

		/// <summary>
		/// Gives Control back to the machine but waits for 0.2 seconds to avoid machine's autoStop issue
		/// </summary>
		IEnumerator delayGivingBackControlRoutine(Action onCompletion)
		{
			yield return new WaitForSeconds (0.2f);
			if (onCompletion != null) {
				onCompletion ();
			}
		}

		IEnumerator runTransitionOnPosition(Vector3 position)
		{
			yield return new WaitForSeconds (0.5f);
			// Spawned after the 0.5 s wait and removed 0.8 s later.
			var currentSymbolTransition = UnityEngine.Object.Instantiate(transitionPrefab);
			
			// The prefab must carry a SoundHolder, or reading sound throws.
			AudioClip sound = currentSymbolTransition.GetComponent<SoundHolder>().sound;
			if (sound != null) {
				SoundManager.sharedManager().playEffectAndBlockForInterval(sound, "PanelResults_GoodLuck", 1);
			}
			
			// Uses a -4 z offset, unlike the +4 used for the singular effect.
			currentSymbolTransition.transform.position = position + new Vector3(0f, 0f, -4f);
			
			UnityEngine.Object.Destroy(currentSymbolTransition, 0.8f);
		}
	}
}
