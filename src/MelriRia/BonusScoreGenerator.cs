using System;

namespace MelriRia
{
	/// <summary>
	/// Draws the bonus score of a spin that triggers the bonus, from the machine's lowest bonus
	/// denomination and its minimum and maximum bonus values (BonusConfiguration).
	/// </summary>
	public class BonusScoreGenerator
	{
		private readonly int lowestBonusDenomination;
		private readonly int minBonusValue;
		private readonly int maxBonusValue;

		public BonusScoreGenerator(int lowestBonusDenomination, int minBonusValue, int maxBonusValue)
		{
			this.lowestBonusDenomination = lowestBonusDenomination;
			this.minBonusValue = minBonusValue;
			this.maxBonusValue = maxBonusValue;
		}

		public int GenerateBonusScore() { throw new NotImplementedException(); }
	}
}
