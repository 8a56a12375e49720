/*
 * Before reel generation, raises the odds of stacked symbols matching a chosen symbol. It reads
 * only the first result's side experiences and takes the first SYMBOL_ODDS_SCATTER_CHANGE entry.
 * It then rewrites the odds of every dimension for that symbol that is a stack of height 2 to 7.
 */
using System.Collections.Generic;

namespace MelriRia {
	public class SymbolOddsScatterChangeReelSystem : ISideExperienceReelSystem {
		public SymbolOddsScatterChangeReelSystem(string machineTag, MachineSettings machineSettings, ReelSystem reelSystem) {
		}

		public void ModifySymbolDimensionsBeforeGeneration(List<SymbolDimensions> symbolDimensions, ResultSymbolData[] results) {
			// Only results[0] is consulted; an empty array throws IndexOutOfRangeException here.
			ResultSymbolData resultData = results[0];

			// -1 means no entry was found, and in that case every dimension is left untouched.
			int chosenSymbol = -1;
			int oddsIncreaseForSymbol = -1;
			for (int sideExpIndex = 0; sideExpIndex < resultData.sideExperiences.Count; sideExpIndex++) {
				if (resultData.sideExperiences[sideExpIndex].type == SideExperienceDataType.SYMBOL_ODDS_SCATTER_CHANGE) {
					chosenSymbol = ((SymbolOddsScatterChangeSideExperienceSymbolData)resultData.sideExperiences[sideExpIndex]).ChosenSymbol;
					oddsIncreaseForSymbol = ((SymbolOddsScatterChangeSideExperienceSymbolData)resultData.sideExperiences[sideExpIndex]).OddsIncreaseForSymbol;
					break;
				}
			}

			if (chosenSymbol != -1) {
				for (int symIndex = 0; symIndex < symbolDimensions.Count; symIndex++) {
					// Inclusive bounds: heights 2 and 7 qualify, heights 1 and 8 do not.
					bool isHeightCorrect = (symbolDimensions[symIndex].height >= 2 && symbolDimensions[symIndex].height <= 7);
					bool isSymbolScatter = (int)symbolDimensions[symIndex].symbolIdentifier == chosenSymbol;
					if (isSymbolScatter && symbolDimensions[symIndex].isStack && isHeightCorrect) {
						// Integer division replaces the odds rather than adding to them:
						// OddsIncreaseForSymbol 35 sets odds to 3, and any value below 10 sets 0.
						symbolDimensions[symIndex].odds = oddsIncreaseForSymbol / 10;
					}
				}
			}
		}
	}
}
