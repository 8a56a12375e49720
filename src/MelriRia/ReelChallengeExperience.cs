/*
 * Links reel symbols to their challenge data. For each result symbol, every challenge-type
 * side-experience entry receives the displayed Symbol, so later code can reach the on-screen
 * object. The other interface members do nothing, and shouldAnimateReel allows animation for every
 * reel.
 */
using System.Collections.Generic;

namespace MelriRia
{
	public class ReelChallengeExperience : ISideExperienceOnReel
	{
		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			foreach (ISideExperienceSymbolData sideExperienceSymbolData in symbolData.sideExperiences)
			{
				if (sideExperienceSymbolData.type == SideExperienceDataType.CHALLENGE_EXPERIENCE)
				{
					// The cast relies on every challenge-type entry implementing
					// IChallengeSymbolData, as SymbolCollectionChallengeSymbolData does.
					IChallengeSymbolData challengeSymbolData = (IChallengeSymbolData) sideExperienceSymbolData;
					challengeSymbolData.Symbol = symbol;
				}
			}
		}

		public  void Reset(){}
		
		public  void OnReelMovementStop(int reelIndex){}
		
		public  bool shouldAnimateReel(ISpinResult previousSpinResult, ISpinResult currentSpinResult, int reelIndex)
		{
			return true;
		}
		
		public  void modifyReelBeforeAnimation(int reelIndex, ISpinResult previousSpinResult, ISpinResult currentSpinResult){}
		
		public  void HandleStripList(List<Symbol> stripList){}
	}
}
