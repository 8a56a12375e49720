using System;

namespace MelriRia
{
	/// <summary>
	/// Draws the bonus score of a machine whose bonus pays one of a fixed set of options
	/// (BonusConfiguration.fixedOptionBonus), chosen by the machine's FixedOptionBonusType.
	/// </summary>
	public class FixedOptionBonusScoreGenerator
	{
		private readonly FixedOptionBonusType bonusType;

		public FixedOptionBonusScoreGenerator(FixedOptionBonusType bonusType)
		{
			this.bonusType = bonusType;
		}

		public int GenerateBonusScore() { throw new NotImplementedException(); }
	}
}
