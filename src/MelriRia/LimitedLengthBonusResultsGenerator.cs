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

		/// <summary>
		/// COIN entries that add up to scoreAmount, each a whole number of denominations (any
		/// remainder goes to the first): at most maxResults of them, at least MinimumLengthStrip
		/// when isMinLengthStripRequest is set (else at least one), and never more than the score
		/// has denominations.
		/// </summary>
		public List<BonusResultEntry> GenerateBonusResults(int scoreAmount, int maxResults, int lowestBonusDenominator)
		{
			int denomination = Math.Max(1, lowestBonusDenominator);
			int units = scoreAmount / denomination;
			int minResults = isMinLengthStripRequest ? MinimumLengthStrip : 1;
			int count = UnityEngine.Random.Range(Math.Min(minResults, maxResults), maxResults + 1);
			count = Math.Max(1, Math.Min(count, units));
			int[] amounts = new int[count];
			for (int i = 0; i < count; i++)
			{
				amounts[i] = denomination;
			}
			for (int unit = count; unit < units; unit++)
			{
				amounts[UnityEngine.Random.Range(0, count)] += denomination;
			}
			amounts[0] += scoreAmount - Math.Max(count, units) * denomination;
			List<BonusResultEntry> results = new List<BonusResultEntry>();
			foreach (int amount in amounts)
			{
				results.Add(new BonusResultEntry { EntryType = BonusResultEntryType.COIN, EntryValue = amount });
			}
			return results;
		}
	}
}
