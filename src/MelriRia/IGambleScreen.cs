using System;

namespace MelriRia
{
	/// <summary>
	/// The gamble screen (PandaGambleScreen) that Machine opens to double the last win; it asks
	/// onGamble for each gamble and reports the final result on closing.
	/// </summary>
	public interface IGambleScreen
	{
		Func<float, long, IGambleResult> onGamble { get; set; }
		Action<IGambleResult> onScreenClose { get; set; }

		void Show(long currentWinAmount, float constantGamblePayout);
	}
}
