using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class NotificationManager
	{
		public static void CancelCoinStoreCollectNotifications() { throw new NotImplementedException(); }
		public static void CancelRegularCollectNotifications(Player player) { throw new NotImplementedException(); }
		public static void ClearRecivedNotifications() { throw new NotImplementedException(); }
		public static void SendNotification(Player player, string text, string text2, int number, int number2) { throw new NotImplementedException(); }
	}
}
