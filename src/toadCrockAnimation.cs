/*
 * Plays the attached sprite animation in a repeating rhythm: at the start, after longDelay, after
 * another longDelay and after shortDelay. It then pauses at random before the next round begins.
 */
using UnityEngine;
using System.Collections;

public class toadCrockAnimation : MonoBehaviour {

	private tk2dSpriteAnimator csr;
	public float longDelay = 1f;
	public float shortDelay = 0.2f;

	// Use this for initialization
	void Start () {
		csr = this.GetComponent<tk2dSpriteAnimator>();
		Coroutine c = StartCoroutine(animationRoutine());
	}
	
	private IEnumerator animationRoutine() {
		csr.Play();
		yield return new WaitForSeconds(longDelay);
		csr.Play();
		yield return new WaitForSeconds(longDelay);
		csr.Play();
		yield return new WaitForSeconds(shortDelay);
		csr.Play();
		// With a longDelay of 1, this pause lasts between 2 and 3.5 seconds.
		yield return new WaitForSeconds(longDelay * UnityEngine.Random.Range(2f, 3.5f));
		restartRoutine();
	}

	private void restartRoutine() {
		Coroutine c = StartCoroutine(animationRoutine());
	}
}
