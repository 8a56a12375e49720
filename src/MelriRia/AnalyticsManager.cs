/*
 * Turns analytics events into log lines through a single eagerly built instance. Each event merges
 * three dictionaries, with later ones overriding the same key: the persistent shared parameters,
 * the shared parameters of the current session part, and the call's own. The session flag only
 * changes the log prefix. endSession drops the session-part parameters but keeps the persistent
 * ones. The standard and spin variants build their parameters through Reporter from the player
 * given to setPlayer.
 */
using System.Collections.Generic;
using System.Linq;

namespace MelriRia
{
	/// <summary>
	/// Builds the game's analytics events: each event carries the persistent shared parameters,
	/// then the shared ones of the current session part, then its own. No analytics service is
	/// linked, so an event ends in the log.
	/// </summary>
	public class AnalyticsManager
	{
		public const string EXIT_CONFIRM_EVENT = "exit_confirm";
		public const string RATE_US = "rate_us";
		public const string RATE_US_DECLINE = "rate_us_decline";
		public const string EVENT_PURCHASE = "purchase";
		public const string EVENT_REVENUE = "revenue";
		public const string EVENT_REVENUE_FAILED = "revenue_failed";
		public const string EVENT_COINSTORE_OPENED = "coin_store_opened";
		public const string PURCHASE_ANALYTICS_LOCATION_HORIZONTAL_OFFERS_COIN_STORE = "horizontal_offers_coin_store";
		public const string PURCHASE_ANALYTICS_LOCATION_ONE_CLICK_COIN_STORE = "one_click_coin_store";
		private const string SPIN_EVENT = "spin";
		private const string SPIN_SOURCE_PARAM = "spin_source";

		/// <summary>
		/// Built when the type is first used; instance and sharedManager return this same object.
		/// </summary>
		private static readonly AnalyticsManager _instance = new AnalyticsManager();

		private Player player;
		private bool inSession;
		private readonly Dictionary<string, string> sharedParameters = new Dictionary<string, string>();
		private readonly Dictionary<string, string> persistentSharedParameters = new Dictionary<string, string>();

		public static AnalyticsManager instance
		{
			get { return _instance; }
		}

		public static AnalyticsManager sharedManager()
		{
			return _instance;
		}

		public void setPlayer(Player player)
		{
			this.player = player;
			// Setting the player also starts a session.
			inSession = true;
		}

		public void startSession()
		{
			inSession = true;
		}

		public void endSession()
		{
			inSession = false;
			sharedParameters.Clear();
		}

		public void setSharedParameter(string key, string value)
		{
			sharedParameters[key] = value;
		}

		public void ClearSharedParameters()
		{
			sharedParameters.Clear();
		}

		public void setPersistentSharedParameter(string key, string value)
		{
			persistentSharedParameters[key] = value;
		}

		public void removePersistentSharedParameter(string key)
		{
			persistentSharedParameters.Remove(key);
		}

		public void reportEvent(string eventName)
		{
			reportEvent(eventName, null);
		}

		public void reportEvent(string eventName, Dictionary<string, string> parameters)
		{
			// Copying keeps the persistent dictionary unchanged; example: persistent {a=1}, shared
			// {a=2, b=3} and call {b=4} give a=2, b=4.
			Dictionary<string, string> all = new Dictionary<string, string>(persistentSharedParameters);
			foreach (KeyValuePair<string, string> parameter in sharedParameters)
			{
				all[parameter.Key] = parameter.Value;
			}
			if (parameters != null)
			{
				foreach (KeyValuePair<string, string> parameter in parameters)
				{
					all[parameter.Key] = parameter.Value;
				}
			}
			// Parameters appear in the dictionary's enumeration order, which is not sorted.
			LogManager.sharedManager.Log("Analytics " + (inSession ? "" : "(no session) ") + eventName + " {" + string.Join(", ", all.Select(parameter => parameter.Key + "=" + parameter.Value)) + "}");
		}

		public void reportEventWithStandardParameters(string eventName)
		{
			reportEvent(eventName, Reporter.makeStandardReport(player));
		}

		public void reportEventWithStandardParameters(string eventName, Dictionary<string, string> parameters)
		{
			// Null parameters give the plain standard report.
			reportEvent(eventName, parameters == null ? Reporter.makeStandardReport(player) : Reporter.makeStandardReportWithParameters(player, parameters));
		}

		public void ReportSpin(long winAmount, int lines, long totalBet, string oddsId, string spinTag, string spinSource)
		{
			Dictionary<string, string> report = Reporter.makeSpinReport(player, winAmount, lines, totalBet, oddsId, spinTag);
			// Overwrites any spin_source already in Reporter's spin report.
			report[SPIN_SOURCE_PARAM] = spinSource;
			reportEvent(SPIN_EVENT, report);
		}
	}
}
