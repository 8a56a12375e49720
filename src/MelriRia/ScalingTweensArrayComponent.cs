/*
 * After delayBeforeStart seconds, scales this object through each entry of scalingVectors in turn,
 * using the matching entry of scalingDurations as that step's length. If the two arrays differ in
 * length, an error is logged and nothing plays.
 */
using UnityEngine;
using System.Collections;

namespace MelriRia{
public class ScalingTweensArrayComponent : MonoBehaviour {

	public Vector3[] scalingVectors;
	public float[] scalingDurations;

	public float delayBeforeStart;

	void Start(){


		var sequenceRoutine = StartCoroutine (runScalingSequence ());


	}

	IEnumerator runScalingSequence(){

		bool shouldContinueExecution = true;

		yield return new WaitForSeconds (delayBeforeStart);

		if (scalingVectors.Length != scalingDurations.Length)
            {
                LogManager.sharedManager.LogError("Number of arrays for scalingVectors (Vector3) should match number of arrays for scalingDurations (float). Nothing is done");
                shouldContinueExecution = false;
            }

		if (shouldContinueExecution) { 
			var tweenChain = new GoTweenChain ();

			// For example, vectors (1.2,1.2,1) and (1,1,1) with durations 0.2 and 0.1 grow the
			// object over 0.2 s, then shrink it back over 0.1 s.
			for( int i = 0; i < scalingVectors.Length; i++){
				var sequenceToExecute = this.transform.scaleTo (scalingDurations[i], scalingVectors[i]);
				tweenChain.append (sequenceToExecute);
			}

			tweenChain.play ();
		}
	}
}
}
