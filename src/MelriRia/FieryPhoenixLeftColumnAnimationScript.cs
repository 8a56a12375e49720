/*
 * Provides coroutines for the left-column respin display. setReelSystemForAnimation must run
 * before the frame and number coroutines, since both read reel 0. respinsArray and reel 0's
 * symbolList need at least as many entries as changingNumbersObjectsArray.
 */
using UnityEngine;
using System.Collections;

namespace MelriRia
{
	public class FieryPhoenixLeftColumnAnimationScript : MonoBehaviour {

		public SpriteRenderer goldenFrame;
		private ReelSystem reelSystem;

		// Numbers array changing
		public GameObject[] changingNumbersObjectsArray;
		
		public IEnumerator runGoldenFrameAnimation()
		{
			// Move frame onto the first reel

			goldenFrame.gameObject.transform.position = reelSystem.reelsList[0].gameObject.transform.position;

			// Fade it in
			Go.addTween(GoKitExtensions.Fade(goldenFrame, 1f, 1f));

			// Gives the one-second fade time to finish, plus 0.5s.
			yield return new WaitForSeconds(1.5f);
		}

		public IEnumerator startNumbersAnimation(int[] respinsArray)
		{
			for (int i = 0; i < changingNumbersObjectsArray.Length; i++) 
			{
				// Each number sits over its matching symbol, offset by -4 on z.
				changingNumbersObjectsArray[i].transform.position = reelSystem.reelsList[0].symbolList[i].transform.position + new Vector3(0,0,-4);
				changingNumbersObjectsArray[i].GetComponent<RespinNumbersShuffleGraphicScript>().startNumberSequence(respinsArray[i]);
				// Staggered start; three objects take 3 × 0.4 + 3 = 4.2s in total.
				yield return new WaitForSeconds(0.4f);
			}	
			yield return new WaitForSeconds(3f);
		}

		public void setReelSystemForAnimation(ReelSystem reelSystem)
		{
			this.reelSystem = reelSystem;
		}

		public IEnumerator endNumberSequenceAnimation()
		{

			// The frame fade is not awaited, so it overlaps the number shutdowns.
			Go.addTween(GoKitExtensions.Fade(goldenFrame, 0.3f, 0f));

			for (int i = 0; i < changingNumbersObjectsArray.Length; i++) 
			{			
				changingNumbersObjectsArray[i].GetComponent<RespinNumbersShuffleGraphicScript>().endNumbersRoutine();
				yield return new WaitForSeconds(0.1f);
   			}	




		}

	}
}
