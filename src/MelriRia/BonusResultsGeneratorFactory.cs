using System;

namespace MelriRia
{
	/// <summary>
	/// Makes the generator that splits a bonus score into a bonus game's results.
	/// </summary>
	public class BonusResultsGeneratorFactory
	{
		public enum BonusResultsGeneratorType
		{
			LimitedLength
		}

		/// <summary>
		/// A new generator of the type; the caller casts it (LimitedLength gives a
		/// LimitedLengthBonusResultsGenerator).
		/// </summary>
		public static object GetResultsGenerator(BonusResultsGeneratorType generatorType)
		{
			if (generatorType == BonusResultsGeneratorType.LimitedLength)
			{
				return new LimitedLengthBonusResultsGenerator();
			}
			throw new ArgumentOutOfRangeException("generatorType");
		}
	}
}
