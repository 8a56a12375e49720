/*
 * For every symbol with an AdditionalFreeSpins count above 0, spawns the prefab paired with that
 * count, adds it to the symbol's reel object, places it at the symbol offset 4.0001 along z, and
 * bounces its scale from zero to one over 0.5. onComplete runs as soon as the tweens are queued.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MelriRia
{
	public class AdditionalFreeSpinsFromSymbolAnimationController : MonoBehaviour
	{
		public List<GameObject> m_additionalFreeSpinsPrefabs;
		public List<int> m_additionalFreeSpins;
		private Action m_onComplete;

		public void playAnimationOnSymbolList(List<AdditionalFreeSpinsSymbolDataSideExperience> symbolsList, Action onComplete)
		{
			m_onComplete = onComplete;
			foreach (AdditionalFreeSpinsSymbolDataSideExperience afsSymbol in symbolsList){
				if (afsSymbol.AdditionalFreeSpins > 0){
					// The two public lists are parallel: a count found at index 2 selects prefab
					// 2, so every positive count must appear in m_additionalFreeSpins.
					int index = m_additionalFreeSpins.IndexOf(afsSymbol.AdditionalFreeSpins);
					GameObject afs =Instantiate(m_additionalFreeSpinsPrefabs[index]);
					afsSymbol.ReelObject.addReelObject(afs);
					afs.transform.position = new Vector3(afsSymbol.Symbol.transform.position.x, afsSymbol.Symbol.transform.position.y, afsSymbol.Symbol.transform.position.z + 4.0001f);
					afs.transform.localScale = Vector3.zero;
					GoTween scaleTween = afs.transform.scaleTo(0.5f, Vector3.one, false);
					scaleTween.easeType = GoEaseType.BounceOut;
					Go.addTween(scaleTween);
				}
			}

			m_onComplete();

		}
	}
}
