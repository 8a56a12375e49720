using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public abstract class AbstractBonus : MonoBehaviour, IBonus
	{
		public const int LOWEST_BONUS_DENOMINATOR = 1;

		public virtual Bounds GetGameObjectBounds(GameObject gameObject) { throw new NotImplementedException(); }
		public virtual void StartBonus(int number, Action<int> callback) { throw new NotImplementedException(); }

		public void SetBonusDenominator(int number) { throw new NotImplementedException(); }
		public void SetResourceRequestTag(string text) { throw new NotImplementedException(); }
		public bool ShouldShowInstructions { get; set; }
	}
}
