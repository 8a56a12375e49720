using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class StageUnlockPromoController
	{
		public const string PROMO_SHOWN_STRING = "PROMO_SHOWN_STRING";
	}
}
