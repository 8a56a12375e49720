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
		public void disableIndication() { throw new NotImplementedException(); }

		/// <summary>
		/// The sign pops up from nothing to its full size; slower for a player who has never taken
		/// the coin store's bonus.
		/// </summary>
		public void runStartAnimation(bool hasTakenCoinStoreBonusBefore)
		{
			transform.localScale = Vector3.zero;
			Go.to(transform, hasTakenCoinStoreBonusBefore ? 0.3f : 0.6f, new GoTweenConfig().scale(Vector3.one).setEaseType(GoEaseType.BackOut));
		}
	}
}
