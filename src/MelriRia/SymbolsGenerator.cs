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

		public SymbolOddsData GetNormalSymbolByOdds(OddsData oddsData, List<string> allowedNormalSymbols) { throw new NotImplementedException(); }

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

		public CascadeGenerateResultContainer generate(ResultSymbolData[][] actualResultArea, List<OddsData> oddsList) { throw new NotImplementedException(); }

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
