using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Registers the device for push notifications and turns them on or off. No push service is
	/// linked, so the helper only keeps what it was told.
	/// </summary>
	public class OneSignalHelper : MonoBehaviour
	{
		public string deviceId { get; private set; }
		public string notificationState { get; private set; }

		public void setDeviceID(string deviceId)
		{
			this.deviceId = deviceId;
		}

		public void setNotificationState(string state)
		{
			notificationState = state;
			LogManager.sharedManager.Log("Push notifications " + state);
		}
	}
}
