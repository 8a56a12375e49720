using System;

namespace MelriRia
{
	/// <summary>
	/// The animation that adds a spin's line win to the displayed win amount (LineWinGainAnimator);
	/// it reports each gained part and when to play the line-win sound.
	/// </summary>
	public interface ILineWinGainAnimation
	{
		Action OnPlayLineWinSound { get; set; }

		void Reset();
		void ShowLineWinGain(long lineWinAmount, Action<long> onWinGained);
	}
}
