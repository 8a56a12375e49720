/*
 * Counts down a list of Timer objects from one coroutine. Each second it subtracts one from the
 * leftTime of every started, unfinished timer and fires its callbacks. When leftTime reaches zero
 * or less, the timer is marked finished and may be removed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace MelriRia {

	public class TimerComponent : MonoBehaviour {

		public List<Timer> timers;

		private IEnumerator m_Counter;

		void Awake () {
			timers = new List<Timer>();
		}

		// Use this for initialization
		void Start () {
		}

		/// <summary>
		/// Reusing the same enumerator makes a re-enabled component resume its loop instead of
		/// starting a second one.
		/// </summary>
		void OnEnable() {
			if (m_Counter == null) {
				m_Counter = count();
			}

			StartCoroutine(m_Counter);
		}
		void OnDisable() {
			StopAllCoroutines();
		}

		private IEnumerator count() {
			while (true) {
				
				yield return new WaitForSeconds(1f);

				for (int i = 0; i < timers.Count; i++) {
					Timer item = timers[i];

					if (!item.started)
						continue;
				
					if (!item.finished) {
						
						// Whole-second steps round fractional times up; for example, a leftTime of
						// 2.5 finishes on the third tick, at -0.5.
						item.leftTime = item.leftTime - 1;
						item.elapsedTime = item.elapsedTime + 1;
						
						if (item.OnSecondUpdate != null) {
							item.OnSecondUpdate(item);
						}
						
						if (item.leftTime <= 0f) {
							item.finished = true;
							
							if (item.OnFinish != null) {
								item.OnFinish(item);
							}

							if (item.shouldDestroyTimerOnFinish) {
								timers.RemoveAt(i);
								// Stepping back keeps the loop from skipping the timer that has
								// shifted into this index.
								i--;
							}

							// An empty list disables the component, and OnDisable then stops the
							// coroutine until StartTimer enables the component again.
							if (timers.Count <= 0) {
								enabled = false;
							}
						}
					}
				}
			}
		}

		void OnDestroy() {
			timers.Clear();
		}

		public Timer CreateTimer(string tag = null) {
			Timer timer = new Timer(this, tag);
			return timer;
		}

		/// <summary>
		/// A timer that is already listed is only reset, so it is never added twice.
		/// </summary>
		public void StartTimer(Timer timer, float target) {
			if (!timers.Contains(timer)) {
				timers.Add(timer);
                if (!enabled) {
                    enabled = true;
                }
			}
			timer.leftTime = target;
			timer.finished = false;
			timer.started = true;
		}
	}
}
