using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The sliding coin-pack offer shown inside a machine (Machine); it is disabled while a spin
	/// runs, and onPurchase gets the bought pack, the receipt and the sale id.
	/// </summary>
	public class SlidingOffer : MonoBehaviour
	{
		public Action<CoinPackData, string, string> onPurchase;

		public void Close() { throw new NotImplementedException(); }
		public void Construct(Texture2D backgroundImage, IPromotionData promotionData, Player player) { throw new NotImplementedException(); }
		public void Disable() { throw new NotImplementedException(); }
		public void Enable() { throw new NotImplementedException(); }
	}
}
