using System;
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Generates a spin's symbols from the per-reel odds of a machine (SpinService,
	/// CascadingSpinService), refills a cascade's result area, and picks single normal symbols by
	/// odds for side experiences.
	/// </summary>
	public class SymbolsGenerator : ISymbolsGenerator
	{
		private bool isFreeSpin;
		private readonly MachineSettings machineSettings;

		public SymbolsGenerator(MachineSettings machineSettings)
		{
			this.machineSettings = machineSettings;
		}

		/// <summary>
		/// Draws one of the allowed items by the reel's odds, never a special one, e.g. to put a
		/// normal symbol where a wild or scatter was.
		/// </summary>
		public SymbolOddsData GetNormalSymbolByOdds(OddsData oddsData, List<string> allowedNormalSymbols)
		{
			List<KeyValuePair<SymbolOddsData, int>> items = oddsData.getWeightedItems(machineSettings.HEIGHT_CONFIGURATION);
			return pick(items.FindAll(item => allowedNormalSymbols.Contains(item.Key.itemIdentifier)), false);
		}

		/// <summary>
		/// Draws each reel's symbols by that reel's odds (the last odds serve any further reel).
		/// Scatter, bonus and jackpot count as special: at most one a reel when the settings limit
		/// them so, and at most QUANTITY_OF_SPECIAL_SYMBOLS in all when their number is limited.
		/// </summary>
		public string[][] generate(int columns, int rows, List<OddsData> oddsList)
		{
			string[][] symbols = new string[columns][];
			int specialsLeft = machineSettings.QUANTITY_OF_SPECIAL_SYMBOLS;
			for (int column = 0; column < columns; column++)
			{
				List<KeyValuePair<SymbolOddsData, int>> items = oddsList[Math.Min(column, oddsList.Count - 1)].getWeightedItems(machineSettings.HEIGHT_CONFIGURATION);
				bool specialOnReel = false;
				symbols[column] = new string[rows];
				for (int row = 0; row < rows; row++)
				{
					bool allowSpecial = !(specialOnReel && machineSettings.LIMIT_SPECIAL_SYMBOLS_TO_ONE_PER_REEL)
						&& !(machineSettings.LIMIT_NUMBER_OF_SPECIAL_SYMBOLS && specialsLeft <= 0);
					SymbolOddsData picked = pick(items, allowSpecial);
					if (isSpecial(picked.symbolType))
					{
						specialOnReel = true;
						specialsLeft--;
					}
					symbols[column][row] = picked.itemIdentifier;
				}
			}
			return symbols;
		}

		/// <summary>
		/// Refills a collapsed result area in place: each empty (null) cell gets a symbol drawn by
		/// its reel's odds, under the limits of a spin with the specials still in the area
		/// counted. The drawn symbols are the cascaded ones.
		/// </summary>
		public CascadeGenerateResultContainer generate(ResultSymbolData[][] actualResultArea, List<OddsData> oddsList)
		{
			CascadeGenerateResultContainer container = new CascadeGenerateResultContainer();
			container.resultSymbols = actualResultArea;
			container.cascadedSymbols = new List<ResultSymbolData>();
			int specialsLeft = machineSettings.QUANTITY_OF_SPECIAL_SYMBOLS;
			foreach (ResultSymbolData[] reel in actualResultArea)
			{
				foreach (ResultSymbolData symbol in reel)
				{
					if (symbol != null && isSpecial((OddsData.SYMBOLS)symbol.symbolIdentifier))
					{
						specialsLeft--;
					}
				}
			}
			for (int column = 0; column < actualResultArea.Length; column++)
			{
				List<KeyValuePair<SymbolOddsData, int>> items = oddsList[Math.Min(column, oddsList.Count - 1)].getWeightedItems(machineSettings.HEIGHT_CONFIGURATION);
				ResultSymbolData[] reel = actualResultArea[column];
				bool specialOnReel = Array.Exists(reel, symbol => symbol != null && isSpecial((OddsData.SYMBOLS)symbol.symbolIdentifier));
				for (int row = 0; row < reel.Length; row++)
				{
					if (reel[row] != null)
					{
						continue;
					}
					bool allowSpecial = !(specialOnReel && machineSettings.LIMIT_SPECIAL_SYMBOLS_TO_ONE_PER_REEL)
						&& !(machineSettings.LIMIT_NUMBER_OF_SPECIAL_SYMBOLS && specialsLeft <= 0);
					SymbolOddsData picked = pick(items, allowSpecial);
					if (isSpecial(picked.symbolType))
					{
						specialOnReel = true;
						specialsLeft--;
					}
					reel[row] = new ResultSymbolData(picked.itemIdentifier, (int)picked.symbolType);
					container.cascadedSymbols.Add(reel[row]);
				}
			}
			return container;
		}

		public void setIsFreeSpin(bool isFreeSpin)
		{
			this.isFreeSpin = isFreeSpin;
		}

		private static bool isSpecial(OddsData.SYMBOLS symbol)
		{
			return symbol == OddsData.SYMBOLS.SCATTER || symbol == OddsData.SYMBOLS.BONUS || symbol == OddsData.SYMBOLS.JACKPOT;
		}

		/// <summary>
		/// A weighted draw: with weights 3 and 1, draws 0 to 2 give the first item and 3 the second.
		/// </summary>
		private static SymbolOddsData pick(List<KeyValuePair<SymbolOddsData, int>> items, bool allowSpecial)
		{
			int total = 0;
			foreach (KeyValuePair<SymbolOddsData, int> item in items)
			{
				if (allowSpecial || !isSpecial(item.Key.symbolType))
				{
					total += item.Value;
				}
			}
			int draw = UnityEngine.Random.Range(0, total);
			foreach (KeyValuePair<SymbolOddsData, int> item in items)
			{
				if (allowSpecial || !isSpecial(item.Key.symbolType))
				{
					draw -= item.Value;
					if (draw < 0)
					{
						return item.Key;
					}
				}
			}
			throw new InvalidOperationException("No symbol has odds on this reel");
		}
	}
}
