/*
 * Runs a shuffling-number effect. startNumberSequence builds a random sequence, and a coroutine
 * shows it in a TextMeshPro field at 0.1 s steps while a star sprite behind it fades in and spins.
 * It then settles on the caller's final number, fades the star out and stops the spin.
 * endNumbersRoutine is called separately to fade the text and the star away.
 */
using UnityEngine;
using System.Collections;
using System;

namespace MelriRia{
public class RespinNumbersShuffleGraphicScript : MonoBehaviour {

	/// <summary>
	/// Each entry is 1, 2 or 3, because Random.Range with ints excludes the upper bound, and each
	/// differs from the one before it (for example 2,1,3,1). Because prevNum starts at 0, the first
	/// draw always succeeds.
	/// </summary>
	int[] generateNumberSequence() {
		int prevNum = 0, currentNum = 0;
		int[] NumSequence = new int[numberOfNumbersToChange];
		for (int i = 0; i < numberOfNumbersToChange; i++) {
			while (currentNum == prevNum)
				currentNum = UnityEngine.Random.Range (1, 4);

			NumSequence [i] = currentNum;
			prevNum = currentNum;
		}	
		return NumSequence;
	}


	/// <summary>
	/// This is the length of the shuffled sequence. The coroutine reads index 0, so the value must
	/// be at least 1.
	/// </summary>
	public int numberOfNumbersToChange = 19;
	public GameObject spinningStarObject;

	public TMPro.TextMeshPro numberTextField;

	void startSpiningStarAnimation(){

		var spinTweenConfig = new GoTweenConfig();
		var rotationProperty = new RotationTweenProperty( new Vector3( 0, 0, -360), true, true );

		spinTweenConfig.loopType = GoLoopType.Restart;
		// -1 iterations with Restart loops the 20 s full turn with no end until tweens on the
		// transform are killed.
		spinTweenConfig.setIterations( -1 );

		spinTweenConfig.addTweenProperty( rotationProperty );

		var spinningStarTween = new GoTween( spinningStarObject.transform, 20, spinTweenConfig);
		Go.addTween(spinningStarTween);

	}

	IEnumerator numberChangingRoutine( int[] numbersArray, int lastNumberToShow ) {

		numberTextField.text = numbersArray [0].ToString ();

		var tweenConfig2 = new GoTweenConfig ();

		var textTrasparentToPurple = new ColorTweenProperty (Color.white, new Color (1f, 1f, 1f, 1f));

		tweenConfig2.addTweenProperty (textTrasparentToPurple);

		Go.addTween(spinningStarObject.GetComponent<SpriteRenderer>().Fade(0.3f, 0.5f));

		Go.addTween ( new GoTween (numberTextField, 0.3f, tweenConfig2, (tween) => { }) );

		yield return new WaitForSeconds (0.3f);

		startSpiningStarAnimation();



		// With the default of 19, the loop shows 18 more values 0.1 s apart. The final number
		// therefore appears about 0.3 + 1.8 + 0.1 = 2.2 s after the start.
		for (int i = 1; i < numberOfNumbersToChange; i++){

			yield return new WaitForSeconds (0.1f);
			numberTextField.text = numbersArray [i].ToString ();
		}

		yield return new WaitForSeconds (0.1f);

		numberTextField.text = lastNumberToShow.ToString ();
		Go.addTween(spinningStarObject.GetComponent<SpriteRenderer>().Fade(0.3f, 0f));
		// Stops the endless spin started by startSpiningStarAnimation, which targets this
		// transform.
		Go.killAllTweensWithTarget (spinningStarObject.gameObject.transform);
		yield return new WaitForSeconds (0.2f);
	}

	public void endNumbersRoutine() {

		var numberAnimationtweenConfig = new GoTweenConfig ();
		var endTextAnimation = new ColorTweenProperty (Color.white, new Color (1f, 1f, 1f, 0f));


		numberAnimationtweenConfig.addTweenProperty (endTextAnimation);

		Go.addTween(spinningStarObject.GetComponent<SpriteRenderer>().Fade(0.3f, 0f));

		Go.addTween (new GoTween (numberTextField, 0.2f, numberAnimationtweenConfig, (tweenRef) => { }));
	}

	public void startNumberSequence( int lastNumberToShow ){

		var numbersArray = generateNumberSequence ();

		var routine = StartCoroutine( numberChangingRoutine( numbersArray, lastNumberToShow ) );
	}
}
}
