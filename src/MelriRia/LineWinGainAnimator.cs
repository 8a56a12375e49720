using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Animates a spin's line win into the machine's win text, for machines that show the line win
	/// amount.
	/// </summary>
	public class LineWinGainAnimator : ILineWinGainAnimation
	{
		public LineWinGainAnimator(Vector3 winTextPosition, string machineTag) { throw new NotImplementedException(); }

		public Action OnPlayLineWinSound { get; set; }
		public void Reset() { throw new NotImplementedException(); }
		public void ShowLineWinGain(long lineWinAmount, Action<long> onWinGained) { throw new NotImplementedException(); }
	}
}
