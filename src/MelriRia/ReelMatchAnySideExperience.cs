/*
 * Applies match-any result data to symbols as a reel shows its result. When a symbol carries
 * match-any data, it is drawn with its original symbol's sprites (except for id 10), its animation
 * is turned off, and the symbol and reel are stored back into that data so later holders of the
 * data can reach the on-screen objects.
 */
using System.Collections.Generic;

namespace MelriRia
{
	public class ReelMatchAnySideExperience : ISideExperienceOnReel
	{
		private MachineSettings _machineSettings;
		private Reel _reelObject;
		private string _resourceRequestTag = string.Empty;

		public ReelMatchAnySideExperience(string resourceRequestTag, MachineSettings machineSettings, Reel reelObject)
		{
			_reelObject = reelObject;
			_resourceRequestTag = resourceRequestTag;
			_machineSettings = machineSettings;
		}

		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			// Animation is turned on by default. Only a match-any entry turns it off again, so a
			// symbol without one always animates.
			symbol.shouldAnimate = true;
			foreach (ISideExperienceSymbolData iSideExperienceData in symbolData.sideExperiences)
			{
				switch (iSideExperienceData.type)
				{
					case SideExperienceDataType.MATCH_ANY_EXPERIENCE:
						MatchAnySideExperienceSymbolData matchAnySideExperienceSymbolData = (MatchAnySideExperienceSymbolData)iSideExperienceData;
						int originalSymbolId = matchAnySideExperienceSymbolData.origSymbolIdentifier;

						// The sprite names are looked up before the id check, including for id 10.
						List<string> spriteNames = _machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames((OddsData.SYMBOLS)originalSymbolId);

						if (originalSymbolId != 10)
						{
							// Swaps the displayed symbol to the original id and its sprites, using
							// the machine's height configuration.
							symbol.setSymbol(originalSymbolId, spriteNames, _machineSettings.HEIGHT_CONFIGURATION);
						}
						symbol.shouldAnimate = false;
						// The data keeps the on-screen symbol and its reel for later use.
						matchAnySideExperienceSymbolData.symbol = symbol;
						matchAnySideExperienceSymbolData.reelObject = _reelObject;

						break;
				}
			}
		}

		public void OnReelMovementStop(int reelIndex)
		{

		}

		public void Reset()
		{

		}

		public bool shouldAnimateReel(ISpinResult previousSpinResult, ISpinResult currentSpinResult, int reelIndex)
		{
			return true;
		}

		public void modifyReelBeforeAnimation(int reelIndex, ISpinResult previousSpinResult, ISpinResult currentSpinResult)
		{
		}

		public void HandleStripList(List<Symbol> stripList)
		{
		}
	}
}
