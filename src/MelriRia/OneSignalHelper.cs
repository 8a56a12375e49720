using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class OneSignalHelper : MonoBehaviour
	{
		public void setDeviceID(string text) { throw new NotImplementedException(); }
		public void setNotificationState(string text) { throw new NotImplementedException(); }
	}
}
