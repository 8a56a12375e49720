using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Plays the end of a respin experience when it ends from the sticky-symbols experience
	/// (StickySymbolsAnimationController runs it as a coroutine, on the object named
	/// RespinAnimationObject): the extra graphics of the respin column fade out, the series' win
	/// shows over the locked symbols for finaleDuration, then the respin animator's column and
	/// phoenix leave and control goes back; the locked copies stay on their reels for the lines.
	/// </summary>
	public class RespinAnimationController : MonoBehaviour
	{
		public TMPro.TextMeshPro winAmountText;
		public float finaleDuration = 2f;

		public IEnumerator runEndOfExperienceFromStickyExperience(List<GameObject> stickySymbols, GameObject[][] symbolsArray, Action onCompletion, long winAmount, List<GameObject> additionalStickyPrefabs)
		{
			foreach (GameObject graphics in additionalStickyPrefabs)
			{
				graphics.GetComponent<StickySymbolSideExperienceAdditionalGraphicsScript>().endAnimation();
				Destroy(graphics, 0.3f);
			}
			winAmountText.text = Tools.getNumericFormatString(winAmount);
			winAmountText.gameObject.SetActive(true);
			yield return new WaitForSeconds(finaleDuration);
			winAmountText.gameObject.SetActive(false);
			// The sticky copies (stickySymbols among them) are cleared from the grid, so the next
			// series locks its own; those handed to their reel stay on it while the lines show and
			// leave with its next spin.
			foreach (GameObject[] reel in symbolsArray)
			{
				for (int row = 0; row < reel.Length; row++)
				{
					if (reel[row] != null && reel[row].GetComponentInParent<Reel>() == null)
					{
						Destroy(reel[row]);
					}
					reel[row] = null;
				}
			}
			// The respin animator's own graphics of the series (its column and phoenix) leave with it.
			foreach (MonoBehaviour behaviour in FindObjectsOfType<MonoBehaviour>())
			{
				if (behaviour is IRespinAnimator)
				{
					StartCoroutine(((IRespinAnimator)behaviour).runEndExperienceAnimation(null, null));
				}
			}
			if (onCompletion != null)
			{
				onCompletion();
			}
		}
	}
}
