using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The promotion screen that offers one coin pack (the single-pack deal, SinglePackDealData);
	/// onPurchase gets the bought pack, the receipt and the sale id.
	/// </summary>
	public class SinglePackScreen : MonoBehaviour, IPromotionScreen
	{
		/// <summary>
		/// The promotion type of SinglePackDealData, the data this screen shows.
		/// </summary>
		public static readonly string PROMOTION_TYPE = A.j.afs(81146);

		public Action<CoinPackData, string, string> onPurchase;

		public void Construct(Texture2D backgroundImage, IPromotionData promotionData, Player player) { throw new NotImplementedException(); }
		public void Close() { throw new NotImplementedException(); }
	}
}
