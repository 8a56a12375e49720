using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class LineWinGainAnimator : ILineWinGainAnimation
	{
		public LineWinGainAnimator(Vector3 position, string text) { throw new NotImplementedException(); }

		public Action OnPlayLineWinSound { get; set; }
		public void Reset() { throw new NotImplementedException(); }
		public void ShowLineWinGain(long amount, Action<long> callback) { throw new NotImplementedException(); }
	}
}
