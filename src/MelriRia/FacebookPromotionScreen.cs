using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class FacebookPromotionScreen : MonoBehaviour
	{
		public const string PROMOTION_TYPE = "facebook";

		public Action<long, long> onFacebookConnectDone;
	}
}
