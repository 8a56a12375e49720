/*
 * Rocks an object. The coroutine steps through anglesToRotate, tweening the local Z rotation to
 * each absolute angle over the matching duration, waiting that long, and repeating the list.
 * disableRotation sets the stop flag, kills every tween on the transform so no running step fights
 * the return, and rotates back to zero over 0.5 seconds.
 */
namespace MelriRia.Bonuses
{
	using System.Collections;
	using UnityEngine;

	public class GoldenGobletRotationScript : MonoBehaviour
	{
		public float[] anglesToRotate;
		public float[] durationsToRotate;
		public bool shouldCycleRotation;

		private bool shouldStopLooping;

		public IEnumerator startRotationOnThisObject()
		{
			this.shouldStopLooping = false;

			while (true)
			{
				for (int i = 0; i < this.anglesToRotate.Length; i++)
				{
					if (this.shouldStopLooping)
					{
						break;
					}
					GoTween rotationTween = Go.to(
						this.transform,
						this.durationsToRotate[i],
						new GoTweenConfig()
							.localRotation(
								Quaternion.Euler(0, 0, this.anglesToRotate[i]))
							.setEaseType(GoEaseType.CircInOut));
					Go.addTween(rotationTween);
					yield return new WaitForSeconds(this.durationsToRotate[i]);
				}
				if (this.shouldStopLooping)
				{
					break;
				}
			}
		}

		public void disableRotation()
		{
			this.shouldStopLooping = true;
			Go.killAllTweensWithTarget(this.transform);
			GoTween returnTween = this.transform.localRotationTo(0.5f, Quaternion.Euler(0, 0, 0), false);
			Go.addTween(returnTween);
		}
	}
}
