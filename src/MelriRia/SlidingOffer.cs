using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class SlidingOffer : MonoBehaviour
	{
		public Action<CoinPackData, string, string> onPurchase;

		public void Close() { throw new NotImplementedException(); }
		public void Construct(Texture2D texture2D, IPromotionData iPromotionData, Player player) { throw new NotImplementedException(); }
		public void Disable() { throw new NotImplementedException(); }
		public void Enable() { throw new NotImplementedException(); }
	}
}
