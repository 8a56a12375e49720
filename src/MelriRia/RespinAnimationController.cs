using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Plays the end of a respin experience when it ends from the sticky-symbols experience
	/// (StickySymbolsAnimationController runs it as a coroutine).
	/// </summary>
	public class RespinAnimationController : MonoBehaviour
	{
		public IEnumerator runEndOfExperienceFromStickyExperience(List<GameObject> stickySymbols, GameObject[][] symbolsArray, Action onCompletion, long winAmount, List<GameObject> additionalStickyPrefabs) { throw new NotImplementedException(); }
	}
}
