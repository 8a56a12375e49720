using System;
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// The device's local notifications. The device itself is not here: notifications are kept as
	/// scheduled, each under its id, until they are cancelled or delivered.
	/// </summary>
	public class NotificationManager
	{
		private const int FIRST_REGULAR_COLLECT_ID = 0;
		private const int LAST_REGULAR_COLLECT_ID = 4;
		private const int COIN_STORE_COLLECT_ID = 5;

		/// <summary>
		/// A notification as the device would show it.
		/// </summary>
		private class LocalNotification
		{
			public string title;
			public string body;
			public DateTime fireDate;
		}

		private static readonly Dictionary<int, LocalNotification> scheduled = new Dictionary<int, LocalNotification>();

		/// <summary>
		/// Schedules a notification delaySeconds from now, replacing any other with the same id.
		/// </summary>
		public static void SendNotification(Player player, string title, string body, int delaySeconds, int notificationId)
		{
			scheduled[notificationId] = new LocalNotification { title = title, body = body, fireDate = DateTime.Now.AddSeconds(delaySeconds) };
			LogManager.sharedManager.Log("Notification " + notificationId + " for " + player.getDeviceId() + " in " + delaySeconds + "s: " + title);
		}

		public static void CancelRegularCollectNotifications(Player player)
		{
			for (int id = FIRST_REGULAR_COLLECT_ID; id <= LAST_REGULAR_COLLECT_ID; id++)
			{
				scheduled.Remove(id);
			}
		}

		public static void CancelCoinStoreCollectNotifications()
		{
			scheduled.Remove(COIN_STORE_COLLECT_ID);
		}

		/// <summary>
		/// Clears the notifications the device has already delivered.
		/// </summary>
		public static void ClearRecivedNotifications()
		{
			List<int> delivered = new List<int>();
			foreach (KeyValuePair<int, LocalNotification> notification in scheduled)
			{
				if (notification.Value.fireDate <= DateTime.Now)
				{
					delivered.Add(notification.Key);
				}
			}
			delivered.ForEach(id => scheduled.Remove(id));
		}
	}
}
