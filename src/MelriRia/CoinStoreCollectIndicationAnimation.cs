using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The animated sign on the store button that the coin store's bonus can be collected
	/// (MachineGUI, PandaSlotsLobbyGUI).
	/// </summary>
	public class CoinStoreCollectIndicationAnimation : MonoBehaviour
	{
		private const float START_ANIMATION_DURATION = 0.3f;

		//The hint shown until the player has taken the store's bonus once
		public GameObject firstTimeIndication;

		/// <summary>
		/// The sign pops in from nothing; a player who never took the bonus also sees the hint.
		/// </summary>
		public void runStartAnimation(bool hasTakenCoinStoreBonusBefore)
		{
			firstTimeIndication.SetActive(!hasTakenCoinStoreBonusBefore);
			transform.localScale = Vector3.zero;
			Go.to(transform, START_ANIMATION_DURATION, new GoTweenConfig().scale(Vector3.one));
		}

		public void disableIndication()
		{
			gameObject.SetActive(false);
		}
	}
}
