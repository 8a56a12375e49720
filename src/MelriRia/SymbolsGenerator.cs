using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class SymbolsGenerator : ISymbolsGenerator
	{
		public SymbolsGenerator(MachineSettings machineSettings) { throw new NotImplementedException(); }

		public SymbolOddsData GetNormalSymbolByOdds(OddsData oddsData, List<string> list) { throw new NotImplementedException(); }
		public string[][] generate(int number, int number2, List<OddsData> list) { throw new NotImplementedException(); }
		public CascadeGenerateResultContainer generate(ResultSymbolData[][] resultSymbolDatass, List<OddsData> list) { throw new NotImplementedException(); }

		public void setIsFreeSpin(bool flag) { throw new NotImplementedException(); }
	}
}
