using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class MysteryBoxWinScreen : MonoBehaviour
	{
		public static void Construct(string text, long amount, GameObject gameObject, Action callback) { throw new NotImplementedException(); }
	}
}
