using System.Collections;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The popup over the reels that counts a respin experience's spins: first spin, spins left
	/// (numOfSpinsLeft) and last spin, each run as a coroutine (FieryPhoenixRespinAnimationController).
	/// Each shows its own title, and the first two the number of spins, popping in and staying up
	/// for displayDuration; the popup stays until its owner destroys it.
	/// </summary>
	public class RespinPopup : MonoBehaviour
	{
		public int numOfSpinsLeft;
		public GameObject firstSpinTitle;
		public GameObject spinsLeftTitle;
		public GameObject lastSpinTitle;
		public TMPro.TextMeshPro spinsLeftText;
		public float popDuration = 0.3f;
		public float displayDuration = 1f;

		public IEnumerator runFirstSpinAnimation()
		{
			yield return StartCoroutine(showTitle(firstSpinTitle, true));
		}

		public IEnumerator runLastSpinAnimation()
		{
			yield return StartCoroutine(showTitle(lastSpinTitle, false));
		}

		public IEnumerator runSpinsLeftAnimation()
		{
			yield return StartCoroutine(showTitle(spinsLeftTitle, true));
		}

		private IEnumerator showTitle(GameObject title, bool showsNumber)
		{
			firstSpinTitle.SetActive(title == firstSpinTitle);
			spinsLeftTitle.SetActive(title == spinsLeftTitle);
			lastSpinTitle.SetActive(title == lastSpinTitle);
			spinsLeftText.gameObject.SetActive(showsNumber);
			spinsLeftText.text = numOfSpinsLeft.ToString();
			transform.localScale = Vector3.zero;
			transform.scaleTo(popDuration, 1f).easeType = GoEaseType.BackOut;
			yield return new WaitForSeconds(popDuration + displayDuration);
		}
	}
}
