/*
 * Drives the consecutive-wins side experience on one reel, layered over a
 * ReelWildPathSideExperience that it creates and passes result symbols, resets and reel stops to.
 * When a result symbol's CONSECUTIVE_WINS data says it should change, the symbol is redrawn with
 * its first sprite name plus WILD_SFX_POSTFIX. The data's list of changeable symbols is kept, and
 * HandleStripList later gives matching strip symbols the same suffixed sprite. Each matching data
 * entry also receives the Reel and the Symbol.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

using MelriRia;

namespace MelriRia
{

public partial class ReelConsecutiveWinsSideExperience : ISideExperienceOnReel {

    MachineSettings m_machineSettings;

    ReelWildPathSideExperience m_reelWildPathSideExperience;

    Reel m_reelObject;

    List<OddsData.SYMBOLS> m_availableSymbolsToChange;

    public ReelConsecutiveWinsSideExperience(string resourceRequestTag, MachineSettings machineSettings, Reel reelObject)
    {
        m_reelObject = reelObject;
        m_machineSettings = machineSettings;
        m_reelWildPathSideExperience = new ReelWildPathSideExperience(resourceRequestTag, machineSettings, reelObject);
    }

    public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
    {
        m_reelWildPathSideExperience.HandleResultSymbol(symbol, symbolData);

        foreach (ISideExperienceSymbolData symbolExperience in symbolData.sideExperiences)
        {
            if (symbolExperience.type == SideExperienceDataType.CONSECUTIVE_WINS)
            {
                var symbolDataExperience = (ConsecutiveWinsSideExperienceSymbolData)(symbolExperience);
                // The last CONSECUTIVE_WINS entry seen replaces the list, and the list stays until
                // another entry arrives, since Reset does not clear it.
                m_availableSymbolsToChange = symbolDataExperience.AvailableSymbolToChange;
                if (symbolDataExperience.ShouldChange)
                {
                    int symbolId = symbolDataExperience.OrigSymbolIdentifier;

                    List<string> symbolSprites = m_machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames( (OddsData.SYMBOLS) symbolId);

                    // Only the first sprite name is used: a symbol whose sprites are ["A","A2"] is
                    // redrawn as "A" plus the suffix.
                    List<string> replacementSpriteNames = new List<string> { symbolSprites[0] + WILD_SFX_POSTFIX };

                    symbol.setSymbol(symbolId, replacementSpriteNames, m_machineSettings.HEIGHT_CONFIGURATION);
                }
                symbolDataExperience.Reel = m_reelObject;
                symbolDataExperience.Symbol = symbol;
            }
        }
    }

    public void Reset()
    {
        m_reelWildPathSideExperience.Reset();

    }

    public void OnReelMovementStop(int reelIndex)
    {
        m_reelWildPathSideExperience.OnReelMovementStop(reelIndex);
    }
	
	public bool shouldAnimateReel ( ISpinResult previousSpinResult , ISpinResult currentSpinResult , int reelIndex ) {
		return true;
	}
	
	public void modifyReelBeforeAnimation(int reelIndex , ISpinResult previousSpinResult , ISpinResult currentSpinResult ) {
	}

    public void HandleStripList(List<Symbol> stripList)
    {

        // The list is null until the first CONSECUTIVE_WINS data arrives; a null or empty list
        // leaves the strip unchanged.
        if (m_availableSymbolsToChange != null)
        {

            if (m_availableSymbolsToChange.Count > 0)
            {

                List<string> symbolsToReplaceSprites = new List<string>();

                foreach (OddsData.SYMBOLS availableSymbolToChange in m_availableSymbolsToChange)
                {
                    List<string> symbolSprites = m_machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames(availableSymbolToChange);
                    symbolsToReplaceSprites.AddRange(symbolSprites);
                }

                // Only the sprite is swapped here; the symbol's identifier stays as it was, unlike
                // the setSymbol call for result symbols.
                foreach (Symbol symbol in stripList)
                {
                    if (symbolsToReplaceSprites.Contains(symbol.spriteName))
                    {
                        symbol.sprite.SetSprite(symbol.spriteName + WILD_SFX_POSTFIX);
                    }
                }

            }
        }
	}
}

}
