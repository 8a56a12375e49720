using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class CoinStoreCollectIndicationAnimation : MonoBehaviour
	{
		public void disableIndication() { throw new NotImplementedException(); }
		public void runStartAnimation(bool flag) { throw new NotImplementedException(); }
	}
}
