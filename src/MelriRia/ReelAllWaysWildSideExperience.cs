/*
 * Decides whether a reel needs to spin again for the all-ways-wild side experience.
 * shouldAnimateReel returns false when one configured identifier fills the whole reel both before
 * and after a spin, so the reel can stay still. In onlyInScatter mode, the current result must be
 * filled by the scatter identifier, and the previous one by either the scatter or the regular
 * identifier at the same position. HandleResultSymbol links matching symbol data to its Symbol.
 */
using UnityEngine;
using System.Collections.Generic;
using MelriRia;

namespace MelriRia
{
public class ReelAllWaysWildSideExperience : ISideExperienceOnReel
{
	MachineSettings m_machineSettings;
	AllWaysWildConfiguration m_configData;
	
	private string[] m_symbolSpriteNames;
	private bool shouldInitSideExperience = false;
	
	public ReelAllWaysWildSideExperience ( MachineSettings machineSettings ){
		m_machineSettings = machineSettings;
		m_configData = machineSettings.data.sideExperiencesConfiguration.allWaysWildConfiguration;
	}

    public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData) {

        shouldInitSideExperience = false;

        foreach (ISideExperienceSymbolData symbolExperience in symbolData.sideExperiences)
        {
            if (symbolExperience.type == SideExperienceDataType.ALL_WAYS_WILD_EXPERIENCE)
            {

                var symbolDataExperience = (AllWaysWildSideExperienceSymbolData)(symbolExperience);
                symbolDataExperience.Symbol = symbol;
                shouldInitSideExperience = true;
            }
        }
    }

	public void Reset(){
	}

    public void OnReelMovementStop(int reelIndex)
    {
    }
	
	public bool shouldAnimateReel ( ISpinResult previousSpinResult , ISpinResult currentSpinResult , int reelIndex ) {
		
		// When the feature is off, or on the first spin with no previous result, the reel always
		// animates.
		if(m_machineSettings.data.sideExperiencesConfiguration.hasAllWaysWildSideExperience){
			if(previousSpinResult != null){
				if(m_configData.onlyInScatter){
					// The loop runs over itemIdentifiersForReel, and the same index picks from
					// itemIdentifiersForReelScatter, so the two arrays are paired by position.
					for(int i=0; i<m_configData.itemIdentifiersForReel.Length;i++){
						bool checkA = (symbolListContainsSymbolType(previousSpinResult.resultSet.actualSymbols[reelIndex], m_configData.itemIdentifiersForReelScatter[i]) &&
					               		symbolListContainsSymbolType(currentSpinResult.resultSet.actualSymbols[reelIndex], m_configData.itemIdentifiersForReelScatter[i]));
						bool checkB = (symbolListContainsSymbolType(previousSpinResult.resultSet.actualSymbols[reelIndex], m_configData.itemIdentifiersForReel[i]) &&
										symbolListContainsSymbolType(currentSpinResult.resultSet.actualSymbols[reelIndex], m_configData.itemIdentifiersForReelScatter[i]));
						if(checkA || checkB){
							return false;
						}
					}
				}else{
					for(int i=0; i<m_configData.itemIdentifiersForReel.Length;i++){
						bool check = (symbolListContainsSymbolType(previousSpinResult.resultSet.actualSymbols[reelIndex], m_configData.itemIdentifiersForReel[i]) &&
										symbolListContainsSymbolType(currentSpinResult.resultSet.actualSymbols[reelIndex], m_configData.itemIdentifiersForReel[i]));
						if(check){
							return false;
						}
					}
				}
			}
		}
		return true;
	}
	
	public void modifyReelBeforeAnimation(int reelIndex , ISpinResult previousSpinResult , ISpinResult currentSpinResult ) {
	}

    /// <summary>
    /// Returns true only when every entry matches: ["W","W","W"] against "W" is true, and
    /// ["W","A","W"] is false. An empty list also gives true, and so does any list when the feature
    /// is off.
    /// </summary>
    bool symbolListContainsSymbolType(ResultSymbolData[] symbolList, string symbolType)
    {
        if (m_machineSettings.data.sideExperiencesConfiguration.hasAllWaysWildSideExperience) {
			foreach(ResultSymbolData symbolData in symbolList){
				if(symbolData.itemIdentifier != symbolType){
					return false;
				}
			}
		}
        return true;
    }

    public void HandleStripList(List<Symbol> stripList){
	}

}

}
