/*
 * Makes an object float. The coroutine steps through VectorsToFloatBy, tweening the local position
 * by each offset relative to where it is, over the matching entry of durationsTofloat. It then
 * waits that long and repeats the whole list. disableFloatation sets the stop flag, which is
 * checked only between steps, and tweens the local position back to zero over 0.3 seconds.
 */
namespace MelriRia.Bonuses
{
	using System.Collections;
	using UnityEngine;

	public class GoldenGobletFloatingScript : MonoBehaviour
	{
		public Vector3[] VectorsToFloatBy;
		public float[] durationsTofloat;
		public bool shouldCyclefloatation;

		private bool shouldStopFloating;
		private Vector3 originalLocation;

		public IEnumerator startFloatationOnThisObject()
		{
			this.originalLocation = this.transform.localPosition;
			this.shouldStopFloating = false;

			while (true)
			{
				for (int i = 0; i < this.VectorsToFloatBy.Length; i++)
				{
					if (this.shouldStopFloating)
					{
						break;
					}
					GoTween floatTween = Go.to(
						this.transform,
						this.durationsTofloat[i],
						new GoTweenConfig()
							.localPosition(
								this.VectorsToFloatBy[i], true)
							.setEaseType(GoEaseType.CircInOut));
					Go.addTween(floatTween);
					yield return new WaitForSeconds(this.durationsTofloat[i]);
				}
				if (this.shouldStopFloating)
				{
					break;
				}
			}
		}

		public void disableFloatation()
		{
			this.shouldStopFloating = true;
			GoTween returnTween = this.transform.localPositionTo(0.3f, Vector3.zero, false);
			Go.addTween(returnTween);
		}
	}
}
