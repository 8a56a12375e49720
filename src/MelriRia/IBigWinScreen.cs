using System;

namespace MelriRia
{
	/// <summary>
	/// The big-win celebration screen made by BigWinScreenFactory; Show runs it and calls back when it
	/// closes.
	/// </summary>
	public interface IBigWinScreen
	{
		void Show(Action onClose);
	}
}
