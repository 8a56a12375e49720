/*
 * Groups a machine's pay rows: one array for line wins, one for scatter wins, and a combination
 * configuration, each entry keyed by symbol.
 */
using System;
using UnityEngine;

namespace MelriRia
{
	[Serializable]
	public class PayTableData
	{
		public bool useTableData = false;
		public bool useScatterTableData = false;

		
		public CombinationConfiguration combinationConfiguration = new CombinationConfiguration();

		/// <summary>
		/// Starts with one row for each of twelve symbols in this order, each built by the
		/// one-argument constructor, so every pay is zero and the value type is a bet multiplier.
		/// </summary>
		public SymbolPayData[] data = new SymbolPayData[]
		{
			new SymbolPayData(OddsData.SYMBOLS.NORMAL_1),
			new SymbolPayData(OddsData.SYMBOLS.NORMAL_2),
			new SymbolPayData(OddsData.SYMBOLS.NORMAL_3),
			new SymbolPayData(OddsData.SYMBOLS.NORMAL_4),
			new SymbolPayData(OddsData.SYMBOLS.NORMAL_5),
			new SymbolPayData(OddsData.SYMBOLS.NORMAL_6),
			new SymbolPayData(OddsData.SYMBOLS.NORMAL_7),
			new SymbolPayData(OddsData.SYMBOLS.NORMAL_8),
			new SymbolPayData(OddsData.SYMBOLS.BONUS),
			new SymbolPayData(OddsData.SYMBOLS.WILD),
			new SymbolPayData(OddsData.SYMBOLS.SCATTER),
			new SymbolPayData(OddsData.SYMBOLS.JACKPOT)
		};
		
		/// <summary>
		/// Holds the same twelve default rows as data, but as separate objects, so editing one
		/// array's rows leaves the other's alone.
		/// </summary>
		public SymbolPayData[] scatterData = new SymbolPayData[]
		{
			new SymbolPayData(OddsData.SYMBOLS.NORMAL_1),
			new SymbolPayData(OddsData.SYMBOLS.NORMAL_2),
			new SymbolPayData(OddsData.SYMBOLS.NORMAL_3),
			new SymbolPayData(OddsData.SYMBOLS.NORMAL_4),
			new SymbolPayData(OddsData.SYMBOLS.NORMAL_5),
			new SymbolPayData(OddsData.SYMBOLS.NORMAL_6),
			new SymbolPayData(OddsData.SYMBOLS.NORMAL_7),
			new SymbolPayData(OddsData.SYMBOLS.NORMAL_8),
			new SymbolPayData(OddsData.SYMBOLS.BONUS),
			new SymbolPayData(OddsData.SYMBOLS.WILD),
			new SymbolPayData(OddsData.SYMBOLS.SCATTER),
			new SymbolPayData(OddsData.SYMBOLS.JACKPOT)
		};
		
	}
}
