using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class AnalyticsManager
	{
		public const string EVENT_COINSTORE_OPENED = "EVENT_COINSTORE_OPENED";
		public const string EVENT_PURCHASE = "EVENT_PURCHASE";
		public const string EVENT_REVENUE = "EVENT_REVENUE";
		public const string EVENT_REVENUE_FAILED = "EVENT_REVENUE_FAILED";
		public const string EXIT_CONFIRM_EVENT = "EXIT_CONFIRM_EVENT";
		public const string PURCHASE_ANALYTICS_LOCATION_HORIZONTAL_OFFERS_COIN_STORE = "PURCHASE_ANALYTICS_LOCATION_HORIZONTAL_OFFERS_COIN_STORE";
		public const string PURCHASE_ANALYTICS_LOCATION_ONE_CLICK_COIN_STORE = "PURCHASE_ANALYTICS_LOCATION_ONE_CLICK_COIN_STORE";
		public const string RATE_US = "RATE_US";
		public const string RATE_US_DECLINE = "RATE_US_DECLINE";

		public static AnalyticsManager instance;

		public void ClearSharedParameters() { throw new NotImplementedException(); }
		public void ReportSpin(long amount, int number, long amount2, string text, string text2, string text3) { throw new NotImplementedException(); }
		public void endSession() { throw new NotImplementedException(); }
		public void removePersistentSharedParameter(string text) { throw new NotImplementedException(); }
		public void reportEvent(string text, Dictionary<string, string> dictionary) { throw new NotImplementedException(); }
		public void reportEvent(string text) { throw new NotImplementedException(); }
		public void reportEventWithStandardParameters(string text, Dictionary<string, string> dictionary) { throw new NotImplementedException(); }
		public void reportEventWithStandardParameters(string text) { throw new NotImplementedException(); }
		public void setPersistentSharedParameter(string text, string text2) { throw new NotImplementedException(); }
		public void setPlayer(Player player) { throw new NotImplementedException(); }
		public void setSharedParameter(string text, string text2) { throw new NotImplementedException(); }
		public static AnalyticsManager sharedManager() { throw new NotImplementedException(); }
		public void startSession() { throw new NotImplementedException(); }
	}
}
