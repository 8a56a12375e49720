using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The lobby's offer of a coin reward for connecting to Facebook; the lobby grants the coins in
	/// onFacebookConnectDone and offers the connection again in onFacebookConnectFail. The connect
	/// button signs the player in and closes the screen either way; the close button declines.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class FacebookConnectRewardScreen : MonoBehaviour
	{
		private const string PREFAB_NAME = "FacebookConnectRewardScreen";

		public Action onFacebookConnectDone;
		public Action onFacebookConnectFail;

		public tk2dTextMesh rewardText;
		public tk2dUIItem connectButton;
		public tk2dUIItem closeButton;

		private Player player;

		public static FacebookConnectRewardScreen Create(Player player, int rewardCoins)
		{
			GameObject prefab = ResourceManager.sharedManager.LoadPrefab(PREFAB_NAME);
			FacebookConnectRewardScreen screen = ((GameObject)GameObject.Instantiate(prefab)).GetComponent<FacebookConnectRewardScreen>();
			screen.player = player;
			screen.rewardText.text = Tools.getNumericFormatString(rewardCoins);
			return screen;
		}

		void Awake()
		{
			connectButton.OnClick += onConnectPress;
			closeButton.OnClick += onClosePress;
		}

		private void onConnectPress()
		{
			FacebookManager.instance.login(player, delegate {
				close(onFacebookConnectDone);
			}, delegate {
				close(onFacebookConnectFail);
			});
		}

		private void onClosePress()
		{
			GetComponent<Screen>().Close();
		}

		private void close(Action outcome)
		{
			GetComponent<Screen>().Close();
			if (outcome != null)
			{
				outcome();
			}
		}
	}
}
