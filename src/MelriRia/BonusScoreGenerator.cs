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

		/// <summary>
		/// A whole number of denominations between the minimum and maximum, both reachable: with
		/// 25, 75 and 625 the score is 75, 100, ... or 625.
		/// </summary>
		public int GenerateBonusScore()
		{
			int units = UnityEngine.Random.Range((minBonusValue + lowestBonusDenomination - 1) / lowestBonusDenomination, maxBonusValue / lowestBonusDenomination + 1);
			return units * lowestBonusDenomination;
		}
	}
}
