using System;
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Splits a bonus score into a limited number of bonus results, optionally with a minimum strip
	/// length; made by BonusResultsGeneratorFactory for the bonus games.
	/// </summary>
	public class LimitedLengthBonusResultsGenerator
	{
		public int MinimumLengthStrip;
		public bool isMinLengthStripRequest;

		public List<BonusResultEntry> GenerateBonusResults(int scoreAmount, int maxResults, int lowestBonusDenominator) { throw new NotImplementedException(); }
	}
}
