using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public abstract class AbstractJackpotWinScreen : MonoBehaviour
	{
		public string resourceRequestTag;
		public long winAmount;

		public static AbstractJackpotWinScreen Create(string text, GameObject gameObject, long amount, Action callback) { throw new NotImplementedException(); }
		public virtual void OnScreenClose() { throw new NotImplementedException(); }
	}
}
