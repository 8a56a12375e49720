using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public interface IBonus
	{
		bool ShouldShowInstructions { get; set; }

		void SetBonusDenominator(int number);
		void SetResourceRequestTag(string text);
		void StartBonus(int number, Action<int> callback);
	}
}
