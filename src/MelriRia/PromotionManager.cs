using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class PromotionManager
	{
		public const string EMAIL_PROMOTION = "EMAIL_PROMOTION";
	}
}
