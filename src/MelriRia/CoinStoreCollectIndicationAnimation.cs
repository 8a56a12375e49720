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
		public void runStartAnimation(bool hasTakenCoinStoreBonusBefore) { throw new NotImplementedException(); }
	}
}
