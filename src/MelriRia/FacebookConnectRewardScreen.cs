using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class FacebookConnectRewardScreen : MonoBehaviour
	{
		public Action onFacebookConnectDone;
		public Action onFacebookConnectFail;

		public static FacebookConnectRewardScreen Create(Player player, int number) { throw new NotImplementedException(); }
	}
}
