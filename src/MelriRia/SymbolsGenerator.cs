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

		public SymbolsGenerator(MachineSettings machineSettings) { throw new NotImplementedException(); }

		public SymbolOddsData GetNormalSymbolByOdds(OddsData oddsData, List<string> allowedNormalSymbols) { throw new NotImplementedException(); }
		public string[][] generate(int columns, int rows, List<OddsData> oddsList) { throw new NotImplementedException(); }
		public CascadeGenerateResultContainer generate(ResultSymbolData[][] actualResultArea, List<OddsData> oddsList) { throw new NotImplementedException(); }

		public void setIsFreeSpin(bool isFreeSpin)
		{
			this.isFreeSpin = isFreeSpin;
		}
	}
}
