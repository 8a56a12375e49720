using System;

namespace MelriRia
{
	/// <summary>
	/// A machine's bonus game (implemented by AbstractBonus): Machine sets it up and starts it with the
	/// bonus score, and it reports the amount won when it ends.
	/// </summary>
	public interface IBonus
	{
		bool ShouldShowInstructions { get; set; }

		void SetBonusDenominator(int lowestBonusDenomination);
		void SetResourceRequestTag(string machineTag);
		void StartBonus(int scoreAmount, Action<int> onBonusEnd);
	}
}
