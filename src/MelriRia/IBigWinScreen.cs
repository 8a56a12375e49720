using System;

namespace MelriRia
{
	/// <summary>
	/// The big-win celebration screen made by BigWinScreenFactory: Construct gives it the tier and the
	/// amount, Show runs it and calls back when it closes.
	/// </summary>
	public interface IBigWinScreen
	{
		void Construct(BIG_WIN_TYPE bigWinType, long winAmount);
		void Show(Action onClose);
	}
}
