using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The promotion screen that rewards connecting to Facebook. PROMOTION_TYPE is the promotion
	/// type of FacebookPromotionData; onFacebookConnectDone gets the coins and premium coins won.
	/// </summary>
	public class FacebookPromotionScreen : MonoBehaviour, IPromotionScreen
	{
		public const string PROMOTION_TYPE = "facebook";

		public Action<long, long> onFacebookConnectDone;

		public void Construct(Texture2D backgroundImage, IPromotionData promotionData, Player player)
		{
			throw new NotImplementedException();
		}

		public void Close()
		{
			throw new NotImplementedException();
		}
	}
}
