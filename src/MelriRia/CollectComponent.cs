/*
 * Tracks the countdown to the next bonus collect and reports a label once a second. Start runs a
 * coroutine that calls updateCollect every second, which passes onCollectChange either "Collect"
 * with true or the remaining time as HH:mm:ss with false. setComponentType chooses which settings
 * supply the interval and bonus amounts. setNextCollectDate stores the target time and refreshes
 * at once. onCollectChange must be assigned before the first update.
 */
using UnityEngine;
using System.Collections;
using System;

namespace MelriRia {

	public class CollectComponent : MonoBehaviour {

		public const string COLLECT_SOUND = "collect";

		public delegate void CollectChange(String newLabel, bool canCollect);

		public CollectChange onCollectChange;
		private DateTime nextCollectDate;
		private eCollectComponentType componentType;

		void Start()
		{
			Coroutine coroutine = StartCoroutine (("collectTick"));
		}

		IEnumerator collectTick() {
			while(true) {
				updateCollect();
				yield return new WaitForSeconds(1f);
			}
		}

		private void updateCollect()
		{
			TimeSpan timeLeft = nextCollectDate.Subtract (DateTime.Now);
			// canCollect forces the remaining time to zero, so the exact zero test below selects
			// the "Collect" label.
			if(canCollect()) {
				timeLeft = new TimeSpan(0);
			}
			string collectString;
			bool collectable = false;

			if (timeLeft.TotalSeconds == 0) {
				collectString = "Collect";
				collectable = true;
			} else {
				// The remaining ticks become a DateTime only for formatting; for example 1 h 5 min
				// 3 s gives "01:05:03".
				DateTime time = new DateTime (timeLeft.Ticks);
				collectString = time.ToString ("HH:mm:ss");
			}
			onCollectChange (collectString, collectable);
		}

		public void initiateUpdate() {
			updateCollect ();
		}

		/// <summary>
		/// Returns hours; any type other than the coin store one uses the regular interval.
		/// </summary>
		private float getCollectInterval ()
		{
			float coinCollectIntervalHours = 0f;
			if(componentType.Equals(eCollectComponentType.REGULAR_COLLECT)) {
				coinCollectIntervalHours = AppSettingsManager.Instance.HourlyBonusCollectInterval;
			}
			else if (componentType.Equals (eCollectComponentType.COIN_STORE_COLLECT)) {
				coinCollectIntervalHours = AppSettingsManager.Instance.HourlyCoinStoreBonusCollectInterval;
			}
			//used for default regular collect state
			else {
				coinCollectIntervalHours = AppSettingsManager.Instance.HourlyBonusCollectInterval;
			}

			return coinCollectIntervalHours;
		}

		public float getInitialBonusHoursInterval ()
		{
			return getCollectInterval ();
		}

		public DateTime makeNextCollectDate ()
		{
			DateTime newDateTime = DateTime.Now;
			// Rounded to whole minutes; for example an interval of 1.5 hours adds 90 minutes.
			return newDateTime.AddMinutes ((int)Math.Round (getCollectInterval () * 60f));
		}

		public bool canCollect() {
			TimeSpan timeDifference = nextCollectDate.Subtract (DateTime.Now);
			// A stored date further away than one full interval also counts as collectable; for
			// example with a 1 hour interval, a date 3 hours ahead returns true.
			if (timeDifference.Ticks <= 0 || getCollectInterval () < timeDifference.TotalHours)
			{
				return true;
			}
			return false;
		}

		public void setNextCollectDate(DateTime nextCollect) {
			nextCollectDate = nextCollect;
			updateCollect ();
		}

		public int getCollectBonus(int level) {
			if (componentType.Equals (eCollectComponentType.REGULAR_COLLECT)) {
				int baseAmount = AppSettingsManager.Instance.HourlyBonusBaseAmountValue;
				int bonusLevelRiseAmount = AppSettingsManager.Instance.HourlyBonusLevelRise;
				// Level 1 gets the base; for example base 100, rise 20, level 5 gives 100 + 4 * 20
				// = 180.
				return baseAmount + ((level - 1) * bonusLevelRiseAmount);
			} else {
				int baseAmount = AppSettingsManager.Instance.HourlyCoinStoreBaseAmountValue;
				int bonusLevelRiseAmount = AppSettingsManager.Instance.HourlyCoinStoreLevelRise;
				return baseAmount + ((level - 1) * bonusLevelRiseAmount);
			}
		}

		public void setComponentType(eCollectComponentType type)
		{
			this.componentType = type;
		}
	}

}
