/*
 * Shows sticky symbols on the reels. setReelSystemForAnimation builds a column-by-row grid for
 * overlay objects, SetMachineSettings supplies the side-experience configuration, and
 * RunStickySymbolsAnimation walks the sticky symbol data. For each entry it may place a prefab
 * chosen by symbol name over the reel symbol, start a looped water sound once, give the overlay's
 * IAnimatedSymbol to the reel symbol, and attach the overlay to the reel object when the
 * experience ends. A coroutine then stops the sound, waits a second if any prefab matched, removes
 * the addition objects when allowed, and calls the completion callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class KoyJoyStickyAnimationController : MonoBehaviour, IStickySymbolAnimator
	{
		public GameObject stickyAdditionPrefab;

		/// <summary>
		/// Maps one overlay prefab to the symbol names that use it; names are compared by exact
		/// string equality.
		/// </summary>
		[Serializable]
		public struct PrefabsToNames
		{
			public GameObject prefabForSticky;
			public List<string> symbolsForPrefab;
		}

		public List<PrefabsToNames> stickySymbolsPrefabs;
		public AudioClip stickyWaterSound;

		private List<GameObject> symbolObjectsList = new List<GameObject>();
		private List<GameObject> animatedObjectsList = new List<GameObject>();
		/// <summary>
		/// Addition objects created next to each new sticky overlay. The list is emptied only when
		/// finishAnimationRoutineForSticky destroys them.
		/// </summary>
		private List<GameObject> otherObjectsList = new List<GameObject>();
		/// <summary>
		/// Keeps the looped water sound from being started more than once.
		/// </summary>
		private bool playWaterSound = false;
		private AudioSource waterSoundSource;
		private MachineSettings machineSettings;

		private List<Symbol> symbolList;
		private GameObject[][] animatedSymbolGameObjects;

		/// <summary>
		/// Set when an entry ends the experience. The finish coroutine reads it to stop the sound
		/// and clean up, then clears it.
		/// </summary>
		private bool animationFinished = false;

		private SideExperiencesConfiguration sideExperiencesConfiguration;

		/// <summary>
		/// Becomes true once any sticky entry in the current run matched a prefab; it turns on the
		/// one-second wait.
		/// </summary>
		private bool atleastOneStickyBecomesWild = false;

		private long addedStickyWinAmount = 0;

		private void Awake ()
		{
			symbolList = new List<Symbol>();
		}

		public void SetMachineSettings(MachineSettings machineSettings)
		{
			this.machineSettings = machineSettings;
			sideExperiencesConfiguration = this.machineSettings.data.sideExperiencesConfiguration;
		}

		/// <summary>
		/// setReelSystemForAnimation must have built the grid first, because entries are stored by
		/// column and then row. If a name appears in several PrefabsToNames entries, each match
		/// creates a prefab and the last one is stored in the grid.
		/// </summary>
		public void RunStickySymbolsAnimation(List<StickySymbolsSideExperienceSymbolData> symbolsList, Action onCompletion)
		{
			atleastOneStickyBecomesWild = false;

			foreach(StickySymbolsSideExperienceSymbolData stickySymbol in symbolsList)
			{
				if(stickySymbol.shouldBecomeSticky)
				{

					GameObject newPrefab = null;

					foreach(PrefabsToNames prefab in stickySymbolsPrefabs)
					{
						foreach(string symbolName in prefab.symbolsForPrefab)
						{
							if(stickySymbol.symbolName.Equals(symbolName))
							{
								atleastOneStickyBecomesWild = true;
								newPrefab = Instantiate(prefab.prefabForSticky);
							}
						}
					}

					// Places the overlay at the reel symbol's position, moved 4 units along z.
					newPrefab.transform.position = stickySymbol.symbol.transform.position + new Vector3(0f,0f,4.0f);

					animatedSymbolGameObjects[stickySymbol.column][stickySymbol.row] = newPrefab;

					if(stickyAdditionPrefab != null)
					{
						GameObject newStickySideAddition = Instantiate(stickyAdditionPrefab);
						newStickySideAddition.transform.position = newPrefab.transform.position;
						otherObjectsList.Add(newStickySideAddition);
					}

					if(!playWaterSound)
					{
						playWaterSound = true;
						waterSoundSource = SoundManager.sharedManager().PlayEffectLooped(stickyWaterSound);
					}


				}

				// Reads the overlay already stored for this cell, so the same cell must have been
				// made sticky in this call or an earlier one.
				if(stickySymbol.shouldChangeSymbolForAnimation)
				{
					IAnimatedSymbol animatedSymbol = null;
					foreach(PrefabsToNames prefab in stickySymbolsPrefabs)
					{
						foreach(string symbolName in prefab.symbolsForPrefab)
						{
							if(symbolName.Equals(stickySymbol.symbolName))
							{
								animatedSymbol = (IAnimatedSymbol) animatedSymbolGameObjects[stickySymbol.column][stickySymbol.row].GetComponent(typeof(IAnimatedSymbol));
								stickySymbol.symbol.setAnimatedSymbol(animatedSymbol);
							}
						}
					}
				}



				// The entry's winAmount is stored here, but the finish coroutine sets
				// addedStickyWinAmount back to 0.
				if(stickySymbol.reelObject != null && stickySymbol.shouldEndExperience)
				{
					stickySymbol.reelObject.addReelObject(animatedSymbolGameObjects[stickySymbol.column][stickySymbol.row]);
					addedStickyWinAmount = stickySymbol.winAmount;
					animationFinished = true;
				}
			}

			StartCoroutine(finishAnimationRoutineForSticky(onCompletion));
		}

		private IEnumerator finishAnimationRoutineForSticky(Action onCompletion)
		{
			if(animationFinished)
			{
				SoundManager.sharedManager().StopEffectLooped(waterSoundSource);
			}

			addedStickyWinAmount = 0;

			if(atleastOneStickyBecomesWild)
			{
				yield return StartCoroutine(delayForAnimation());
			}

			// Skipped when the configuration has a respin side experience, which leaves the
			// addition objects in place.
			if(stickyAdditionPrefab != null && !sideExperiencesConfiguration.hasRespinSideExperience && animationFinished)
			{
				foreach(GameObject obj in otherObjectsList)
				{
					obj.GetComponent<StickySymbolSideExperienceAdditionalGraphicsScript>().endAnimation();
					GameObject.Destroy(obj);
				}
				otherObjectsList.Clear();
			}

			animationFinished = false;

			if(onCompletion != null)
			{
				onCompletion();
			}
		}

		private IEnumerator delayForAnimation()
		{
			yield return new WaitForSeconds(1.0f);
		}
		
		/// <summary>
		/// Builds the grid only on the first call. Every column is sized from the first reel's
		/// symbol count, so 5 reels with 4 symbols on reel 0 give 5 arrays of 4.
		/// </summary>
		public void setReelSystemForAnimation(ReelSystem reelSystem)
		{
			if(animatedSymbolGameObjects == null)
			{
				animatedSymbolGameObjects = new GameObject[reelSystem.numberOfReels][];
				for(int i = 0; i < reelSystem.numberOfReels; i++)
				{
					animatedSymbolGameObjects[i] = new GameObject[reelSystem.reelsList[0].symbolList.Count];
				}
			}
		}
		
		/// <summary>
		/// Returns the grid array itself, so callers also see overlays that are placed later.
		/// </summary>
		public GameObject[][] getSymbolsForAnimations
		{
			get
			{
				return animatedSymbolGameObjects;
			}
		}
	}
}
