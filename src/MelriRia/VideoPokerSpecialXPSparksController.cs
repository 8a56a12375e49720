/*
 * Repeats a sequence of five spark sprites that each grow, turn a further 180 degrees and shrink
 * back to zero at staggered times, then tells a listener when it may close. The owner calls play
 * to start the loop and sets m_canClose to end it; the loop runs only when exactly five sparks are
 * assigned. The close notice fires when a cycle's flow completes with m_canClose already set, or
 * in OnDisable when the last cycle ended before it was set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

namespace MelriRia
{
	public class VideoPokerSpecialXPSparksController : MonoBehaviour
	{
		public GameObject[] m_sparks;
		private GoTweenFlow m_tween;
		/// <summary>
		/// Set when a flow completes while closing is not yet allowed, so OnDisable can send the
		/// notice that the completion could not.
		/// </summary>
		private bool m_flowDoneOpen;
		public bool m_canClose;
		public Action m_notifyClose;
		const int SPARKS_COUNT = 5;

		public void play()
		{
			this.StartCoroutine(animateSparks());
		}

		IEnumerator animateSparks()
		{
			if (m_sparks.Length == SPARKS_COUNT)
			{
				// m_canClose is checked only between cycles, so a running cycle always finishes
				// first.
				while (m_canClose == false)
				{

					m_tween = new GoTweenFlow();

					// Sparks start at 0.5, 2, 3.2, 4 and 5.4 s. Each grows for 0.5 s, turns for 1
					// s from the same start and shrinks 0.5 s later, so the last shrink ends at
					// 5.9 + 0.5 = 6.4 s.
					m_tween.insert(0.5f, m_sparks[0].transform.scaleTo(0.5f, new Vector3(1, 1, 1)));

					m_tween.insert(0.5f, m_sparks[0].transform.rotationTo(1f, Quaternion.Euler(0, 0, 180), true));
					m_tween.insert(1f, m_sparks[0].transform.scaleTo(0.5f, new Vector3(0, 0, 0)));

					m_tween.insert(2, m_sparks[1].transform.scaleTo(0.5f, new Vector3(0.7f, 0.7f, 0.7f)));

					m_tween.insert(2, m_sparks[1].transform.rotationTo(1f, Quaternion.Euler(0, 0, 180), true));
					m_tween.insert(2.5f, m_sparks[1].transform.scaleTo(0.5f, new Vector3(0, 0, 0)));


					m_tween.insert(3.2f, m_sparks[2].transform.scaleTo(0.5f, new Vector3(1.3f, 1.3f, 1.3f)));

					m_tween.insert(3.2f, m_sparks[2].transform.rotationTo(1f, Quaternion.Euler(0, 0, 180), true));
					m_tween.insert(3.7f, m_sparks[2].transform.scaleTo(0.5f, new Vector3(0, 0, 0)));

					m_tween.insert(4, m_sparks[3].transform.scaleTo(0.5f, new Vector3(1, 1, 1)));

					m_tween.insert(4f, m_sparks[3].transform.rotationTo(1f, Quaternion.Euler(0, 0, 180), true));
					m_tween.insert(4.5f, m_sparks[3].transform.scaleTo(0.5f, new Vector3(0, 0, 0)));


					m_tween.insert(5.4f, m_sparks[4].transform.scaleTo(0.5f, new Vector3(0.6f, 0.6f, 0.6f)));

					m_tween.insert(5.4f, m_sparks[4].transform.rotationTo(1f, Quaternion.Euler(0, 0, 180), true));
					GoTweenFlow end = m_tween.insert(5.9f, m_sparks[4].transform.scaleTo(0.5f, new Vector3(0, 0, 0)));

					m_tween.setOnCompleteHandler(forceclose);
					m_tween.play();
					// Cleared as each cycle starts, so only this flow's completion can set it
					// again.
					m_flowDoneOpen = false;

					// The 7 s wait leaves 0.6 s after the 6.4 s flow before the loop checks
					// m_canClose again.
					yield return new WaitForSeconds(7f);
				}
			}
		}

		// Closing hides the screen, which stops the loop: a close between two cycles is reported here.
		void OnDisable()
		{
			if (m_canClose && m_flowDoneOpen)
			{
				m_flowDoneOpen = false;
				m_notifyClose();
			}
		}

		private void forceclose(AbstractGoTween Tween)
		{
			// When closing is allowed the listener is called now and the flag stays false.
			// Otherwise the flag records that the cycle ended early.
			m_flowDoneOpen = !m_canClose;
			if (m_canClose)
				m_notifyClose();

		}
	


	}
}
