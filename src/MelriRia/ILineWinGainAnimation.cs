using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public interface ILineWinGainAnimation
	{
		Action OnPlayLineWinSound { get; set; }

		void Reset();
		void ShowLineWinGain(long amount, Action<long> callback);
	}
}
