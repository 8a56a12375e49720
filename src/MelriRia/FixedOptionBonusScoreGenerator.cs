namespace MelriRia
{
	/// <summary>
	/// The bonus score of a machine whose bonus pays a fixed option (BonusConfiguration.fixedOptionBonus)
	/// instead of a drawn one: the option its FixedOptionBonusType stands for.
	/// </summary>
	public class FixedOptionBonusScoreGenerator
	{
		private readonly FixedOptionBonusType bonusType;

		public FixedOptionBonusScoreGenerator(FixedOptionBonusType bonusType)
		{
			this.bonusType = bonusType;
		}

		public int GenerateBonusScore()
		{
			return (int)bonusType;
		}
	}
}
