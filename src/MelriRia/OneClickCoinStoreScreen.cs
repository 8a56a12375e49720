using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class OneClickCoinStoreScreen : MonoBehaviour
	{
		public static ICoinStoreScreen Create(string text, GameObject gameObject, Texture2D texture2D, Texture2D texture2D2) { throw new NotImplementedException(); }
	}
}
