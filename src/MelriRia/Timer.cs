/*
 * A countdown ticked once per second by a TimerComponent on some GameObject. Create finds or adds
 * that component and builds the timer, StartTimer registers the timer there, and the callbacks
 * fire from the component's loop.
 */
using UnityEngine;

namespace MelriRia {
	public class Timer {

		public const string kEmptyTimeFormat = "0:00:00";

		public System.Action<Timer> OnFinish;

		public System.Action<Timer> OnSecondUpdate;

		public System.Action<Timer> OnMinuteUpdate;

		/// <summary>
		/// When true, the component drops the timer from its list after OnFinish, so StartTimer
		/// must be called again before it ticks.
		/// </summary>
		public bool shouldDestroyTimerOnFinish = true;

		public float elapsedTime;

		public float leftTime;

		public bool finished;

		public bool started;

		private TimerComponent m_Parent;

		private string m_Tag;

		public string timerTag {
			get { return m_Tag; }
			private set { m_Tag = value; }
		}

		private void null_ovewrite(){}

		public void StartTimer(float target) {
			m_Parent.StartTimer(this, target);
		}

		/// <summary>
		/// Only sets the remaining time; the timer is not registered or started.
		/// </summary>
		public void SetTime(float time) {
			leftTime = time;
		}


		public static Timer Create(GameObject context, string tag = null) {
			TimerComponent timerComponent = context.GetComponent<TimerComponent>();
			if (timerComponent == null) {
				timerComponent = context.AddComponent<TimerComponent>();
			}
			return timerComponent.CreateTimer(tag);
		}


		public static Timer Create(MonoBehaviour context, string tag = null) {
			return Create(context.gameObject, tag);
		}
			
		public Timer(TimerComponent holder, string tag) {
			m_Parent = holder;
			timerTag = tag;
		}

		/// <summary>
		/// Formats leftTime as H:MM:SS with unpadded hours; for example, 3725.4 gives 1, 62 % 60 =
		/// 2 and 5, which is "1:02:05".
		/// </summary>
		public string ToString() {
			int hours = (int)(leftTime / 3600f);
			int minutes = (int)(leftTime/60f) % 60;
			int seconds = (int)(leftTime%60f);

			string timeString;
			timeString = string.Format("{0}:{1}:{2}",hours.ToString(),(minutes >= 10)? minutes.ToString() : "0" + minutes.ToString(),(seconds >= 10)? seconds.ToString() : "0" + seconds.ToString());
			return timeString;

		}
	}
}
