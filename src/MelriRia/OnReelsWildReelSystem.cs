/*
 * Before reel generation, raises the odds of every WILD symbol dimension by 20 when the first
 * result's on-reels-wild data marks a free spin. The constructor ignores its arguments.
 */
using System.Collections.Generic;
namespace MelriRia
{
	public class OnReelsWildReelSystem : ISideExperienceReelSystem
	{
		public OnReelsWildReelSystem(
			string machineTag,
			MachineSettings machineSettings,
			ReelSystem reelSystem)
		{
		}

		public void ModifySymbolDimensionsBeforeGeneration(List<SymbolDimensions> symbolDimensions, ResultSymbolData[] results)
		{
			// Only the first result is checked, so the array must hold at least one entry.
			ResultSymbolData resultSymbolData = results[0];

			for (int i = 0; i < resultSymbolData.sideExperiences.Count; ++i)
			{
				if (resultSymbolData.sideExperiences[i].type == SideExperienceDataType.ON_REELS_WILD)
				{
					OnReelsWildSymbolData onReelsWildSymbolData = (OnReelsWildSymbolData) resultSymbolData.sideExperiences[i];

					if (onReelsWildSymbolData.IsInFreeSpin)
						for (int x = 0; x < symbolDimensions.Count; ++x)
							if (symbolDimensions[x].symbolIdentifier == OddsData.SYMBOLS.WILD)
								symbolDimensions[x].odds += 20;
					// Stopping at the first ON_REELS_WILD entry means one +20 per call; odds of 10
					// become 30, and a second call on the same list would make 50.
					break;
				}
			}
		}
	}
}
