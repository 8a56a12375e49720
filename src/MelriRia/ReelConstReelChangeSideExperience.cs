/*
 * Applies the changed-reel symbols from SCATTER_CHANGE_REEL_EXPERIENCE data to a reel and works
 * with a ConstReelsChangedSideExperienceAnimationController found in the scene. HandleResultSymbol
 * redraws the symbol with the identifier carried in the data and links the Symbol back into that
 * data. When the reel stops, the controller's wild symbols are destroyed, and Reset resets its
 * animations.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using MelriRia;

namespace MelriRia
{
public class ReelConstReelChangeSideExperience : ISideExperienceOnReel {
	
	
	string m_resourceRequestTag = string.Empty;

    MachineSettings m_machineSettings;
	
	public ReelConstReelChangeSideExperience ( string resourceRequestTag, MachineSettings machineSettings )
	{
		m_resourceRequestTag = resourceRequestTag;
        m_machineSettings = machineSettings;
	}

	public void OnReelMovementStop(int reelIndex){

		// FindObjectOfType searches the scene on every call and returns null when no active
		// controller exists; in that case the stop does nothing.
		ConstReelsChangedSideExperienceAnimationController constCotroller = UnityEngine.Object.FindObjectOfType<ConstReelsChangedSideExperienceAnimationController>();
		
		if (constCotroller != null) {
            constCotroller.destroyWildSymbols();
		}
	}

    public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
    {

        foreach (ISideExperienceSymbolData symbolExperience in symbolData.sideExperiences)
        {
            if (symbolExperience.type == SideExperienceDataType.SCATTER_CHANGE_REEL_EXPERIENCE)
            {
                var symbolDataExperience = (ConstReelsChangedDuringFreeSpinsSymbolData)(symbolExperience);

                int symbolId = symbolDataExperience.resultSymbolData.symbolIdentifier;
                List<string> symbolSprites = m_machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames((OddsData.SYMBOLS)symbolId);
                // A symbol with identifier 10 keeps its current sprite, but it is still linked
                // into the data below.
                if (symbolId != 10) {
                    symbol.setSymbol(symbolId, symbolSprites, m_machineSettings.HEIGHT_CONFIGURATION);
                }

                symbolDataExperience.symbol = symbol;
            }
        }
    }

    public void Reset(){
		
		ConstReelsChangedSideExperienceAnimationController constCotroller = UnityEngine.Object.FindObjectOfType<ConstReelsChangedSideExperienceAnimationController>();

		if (constCotroller != null) {
            constCotroller.resetAnimations();
        }
	
	}
	
	public bool shouldAnimateReel ( ISpinResult previousSpinResult , ISpinResult currentSpinResult , int reelIndex ) {
		return true;
	}
	
	public void modifyReelBeforeAnimation(int reelIndex , ISpinResult previousSpinResult , ISpinResult currentSpinResult ) {
	}

    public void HandleStripList(List<Symbol> stripList){
	}

}

}
