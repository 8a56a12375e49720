using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public interface IChallengeNodeScreen
	{
		void Create(string text, string text2, string text3, string text4, int number, int number2, int number3, Action<int> callback);
	}
}
