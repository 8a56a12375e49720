using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The lobby's offer of a coin reward for connecting to Facebook; the lobby grants the coins in
	/// onFacebookConnectDone and offers the connection again in onFacebookConnectFail.
	/// </summary>
	public class FacebookConnectRewardScreen : MonoBehaviour
	{
		public Action onFacebookConnectDone;
		public Action onFacebookConnectFail;

		public static FacebookConnectRewardScreen Create(Player player, int rewardCoins) { throw new NotImplementedException(); }
	}
}
