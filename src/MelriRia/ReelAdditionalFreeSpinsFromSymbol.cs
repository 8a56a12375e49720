/*
 * Links free-spin symbol data back to where it landed on a reel. For each result symbol, every
 * ADDITIONAL_FREESPINS_FROM_SYMBOL entry among its side experiences gets the Symbol and this Reel,
 * so code holding that data can reach the displayed symbol. The other reel hooks do nothing, and
 * shouldAnimateReel always returns true.
 */
using UnityEngine;
using System.Collections.Generic;
using MelriRia;

namespace MelriRia
{
public class ReelAdditionalFreeSpinsFromSymbol : ISideExperienceOnReel {

    private Reel m_reelObject;

    public ReelAdditionalFreeSpinsFromSymbol(Reel reelObject)
    {
        m_reelObject = reelObject;
    }

    public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData) {

        foreach (ISideExperienceSymbolData symbolExperience in symbolData.sideExperiences)
        {
            if (symbolExperience.type == SideExperienceDataType.ADDITIONAL_FREESPINS_FROM_SYMBOL)
            {
                // The cast assumes every entry of this type is an
                // AdditionalFreeSpinsSymbolDataSideExperience; any other class would throw
                // InvalidCastException.
                var symbolDataExperience = (AdditionalFreeSpinsSymbolDataSideExperience)(symbolExperience);
                symbolDataExperience.Symbol = symbol;
                symbolDataExperience.ReelObject = m_reelObject;
            }
        }
    }

	public void Reset(){}

    public void OnReelMovementStop(int reelIndex){}
	
	public bool shouldAnimateReel ( ISpinResult previousSpinResult , ISpinResult currentSpinResult , int reelIndex ) {
		return true;
	}
	
	public void modifyReelBeforeAnimation(int reelIndex , ISpinResult previousSpinResult , ISpinResult currentSpinResult ) {
	}

    public void HandleStripList(List<Symbol> stripList){}
}

}
