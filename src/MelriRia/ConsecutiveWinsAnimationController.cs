/*
 * Drives the consecutive wins visuals: the progress bar, milestone animations and symbol objects
 * on the reels. init must be called first with the target count and the machine tag used to load
 * frame prefabs. AddProgress advances the bar and plays any animation whose condition matches the
 * new hit count. ResetProgress hides those animations and drains the bar. cloneSymbols and
 * StartBuildUp place sprite clones and frame prefabs on the reels over the given symbols.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class ConsecutiveWinsAnimationController : MonoBehaviour
	{
		public ConsecutiveWinsProgressBar ProgressBar;

		public tk2dSpriteAnimator[] progressAnimations;

		/// <summary>
		/// Parallel to progressAnimations: entry i is the hit count that triggers animation i, so
		/// this array must be at least as long as progressAnimations.
		/// </summary>
		public int[] ConsecutiveWinsAnimationConditions;

		public GameObject SymbolPrefab;

		public AudioClip m_turnToWilsSoundEffect;

		List<GameObject> _tempSymbols = new List<GameObject>();

		/// <summary>
		/// The tag under which frame prefabs are loaded; it stays empty until init runs.
		/// </summary>
		string machineTag = string.Empty;

		public void init(int target, string machineTag)
		{
			this.machineTag = machineTag;
			ProgressBar.initiateProgress(target);
		}

		public void AddProgress(Action onCompletion)
		{
			ProgressBar.AddProgress(onCompletion);
			// Read after the bar's AddProgress, plus one; for example, if ConsecutiveWinsCollected
			// then reads 2, the animations whose condition is 3 play.
			int hitsCounter = ProgressBar.ConsecutiveWinsCollected+1;

			// Several animations can share a condition, and every match plays.
			for (int i=0; i<progressAnimations.Length; i++)
			{
				if (ConsecutiveWinsAnimationConditions[i] == hitsCounter)
				{
					if (progressAnimations[i] != null)
					{
						progressAnimations[i].gameObject.SetActive(true);
						progressAnimations[i].Play();
					}
				}
			}
		}

		public void ResetProgress(Action onCompletion)
		{
			for (int i=0; i<progressAnimations.Length; i++)
			{
				if (progressAnimations[i] != null)
				{
					progressAnimations[i].gameObject.SetActive(false);
				}
			}
			ProgressBar.playDrainingAnimation(onCompletion);
		}

		public void cloneSymbols( List<ConsecutiveWinsSideExperienceSymbolData> symbolsList )
		{
			foreach (ConsecutiveWinsSideExperienceSymbolData _symbolSideExperience in symbolsList)
			{
				GameObject symbolClone = UnityEngine.Object.Instantiate(SymbolPrefab) as GameObject;
				// The clone sits at z +5 from the symbol, while the frames in playWildAnimation
				// use +4, so the two land at different depths.
				symbolClone.transform.position = _symbolSideExperience.Symbol.transform.position + new Vector3(0, 0 , 5);
				_symbolSideExperience.Reel.addReelObject (symbolClone);
				symbolClone.GetComponent<tk2dSprite>().SetSprite(_symbolSideExperience.Symbol.spriteName);
			}
		}

		public void StartBuildUp(List<ConsecutiveWinsSideExperienceSymbolData> symbolsList, Action onComplete)
		{
			// A null list returns without calling onComplete; an empty list calls it at once.
			if (symbolsList != null) {
				if (symbolsList.Count > 0)
				{
					StartCoroutine (playWildAnimation (symbolsList, () => {
						onComplete();
					}));
				}
				else {
					if (onComplete != null) {
						onComplete ();
					}
				}
			}
		}

		private IEnumerator playWildAnimation(List<ConsecutiveWinsSideExperienceSymbolData> symbolsList, Action onComplete)
		{
			if (m_turnToWilsSoundEffect != null)
			{
				SoundManager instance = SoundManager.sharedManager();
				instance.playEffect(m_turnToWilsSoundEffect);
			}
			
			foreach (ConsecutiveWinsSideExperienceSymbolData _symbolSideExperience in symbolsList)
			{
			    // The prefab name is the symbol's OrigItemIdentifier followed by "_frame", loaded
			    // under the machine tag.
			    GameObject prefab = ResourceManager.sharedManager.LoadPrefab(_symbolSideExperience.OrigItemIdentifier.ToString()+"_frame", machineTag);
			    GameObject symbolFrame = UnityEngine.Object.Instantiate(prefab) as GameObject;
			    symbolFrame.transform.position = _symbolSideExperience.Symbol.transform.position + new Vector3(0, 0 , 4);
			    _symbolSideExperience.Reel.addReelObject (symbolFrame);
			}
			
			// onComplete fires 0.5 s after all frames are placed.
			yield return new WaitForSeconds(0.5f);
			if (onComplete != null) {
				onComplete.Invoke();
			}
		}
	}
}
