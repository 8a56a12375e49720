using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class SinglePackScreen : MonoBehaviour
	{
		public const string PROMOTION_TYPE = "PROMOTION_TYPE";

		public Action<CoinPackData, string, string> onPurchase;

		public void Close() { throw new NotImplementedException(); }
	}
}
