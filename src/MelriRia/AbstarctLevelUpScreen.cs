using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public abstract class AbstarctLevelUpScreen : MonoBehaviour
	{
		public delegate void OnClose();

		public long bonusAmount;
		public int newLevel;
		public OnClose onCloseCallback;
		public Screen screen;

		public virtual void Construct(int number, long amount, OnClose onClose) { throw new NotImplementedException(); }
		public static void Create(bool flag, int number, long amount, string text, Action callback) { throw new NotImplementedException(); }
	}
}
