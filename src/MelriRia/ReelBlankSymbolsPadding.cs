/*
 * Pads a reel's symbol strip with a configured blank symbol and sets how many symbols the reel
 * populates for each spin. HandleStripList overwrites alternate strip positions, plus some
 * positions near each end, with the blank symbol. modifyReelBeforeAnimation gets the previous and
 * current results; it restores the populated count recorded at construction and then makes that
 * count odd or even, depending on whether the top symbol on the reel switches between blank and
 * non-blank.
 */
using UnityEngine;
using System.Collections.Generic;

using MelriRia;

namespace MelriRia
{
public class ReelBlankSymbolsPadding : ISideExperienceOnReel {

    private MachineSettings m_machineSettings = null;

	/// <summary>
	/// Row count from the machine table; it locates the entries at the end of the strip.
	/// </summary>
	private int visibleRows = 0;
	
	private Reel reel;
	
	private int originalVisibleRow = 0; // This will help us not needing to reset the reel

    public ReelBlankSymbolsPadding(MachineSettings machineSettings, Reel reel)
    {
        m_machineSettings = machineSettings;

		this.reel = reel;
		
        this.visibleRows = m_machineSettings.GetMachineTableDimensions().numOfRows;
		
		this.originalVisibleRow = reel.numOfPopulatedSymbols;
    }

	public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData){
	}
	
	public void Reset(){}

    public void OnReelMovementStop(int reelIndex) {}
	
	public bool shouldAnimateReel ( ISpinResult previousSpinResult , ISpinResult currentSpinResult , int reelIndex ) {
		return true;
	}
	
	public void modifyReelBeforeAnimation(int reelIndex , ISpinResult previousSpinResult , ISpinResult currentSpinResult ) {
		
		string blankSymbolIdentifier = m_machineSettings.data.sideExperiencesConfiguration.blankSymbolPaddingConfiguration.symbolIdentifier.ToString();


		
		// Restoring the recorded count first keeps the parity changes from adding up across spins.
		reel.numOfPopulatedSymbols = originalVisibleRow;
		
		if(previousSpinResult != null){
			string symbolIdentifierFromPrevious = previousSpinResult.resultSet.actualSymbols[reelIndex][0].itemIdentifier;
			string symbolIdentifierFromCurrent = currentSpinResult.resultSet.actualSymbols[reelIndex][0].itemIdentifier;
			
			// True when both top symbols are blank or both are not. With a recorded count of 3, a
			// change from A to B makes it 4, while a change from A to blank keeps it at 3; a
			// recorded 4 becomes 5 on a switch.
			bool changedFromBlankOrToBlank = (symbolIdentifierFromPrevious != blankSymbolIdentifier && symbolIdentifierFromCurrent != blankSymbolIdentifier) || (symbolIdentifierFromCurrent == blankSymbolIdentifier && symbolIdentifierFromPrevious == blankSymbolIdentifier);
			
			if(!changedFromBlankOrToBlank){
				if((reel.numOfPopulatedSymbols % 2 == 0)){
					reel.numOfPopulatedSymbols = reel.numOfPopulatedSymbols + 1;
				}
			}else{
				if((reel.numOfPopulatedSymbols % 2 != 0)){
					reel.numOfPopulatedSymbols = reel.numOfPopulatedSymbols + 1;
				}
			}
		}
	}

    public void HandleStripList(List<Symbol> stripList){
        // Replace symbols + make first and last symbol blank
		int manualReplacementStart = 1;
		
		int symbolId = (int)m_machineSettings.data.sideExperiencesConfiguration.blankSymbolPaddingConfiguration.symbolIdentifier;

		List<string> replacementSpriteNames = new List<string>();
		
        replacementSpriteNames.Add(m_machineSettings.data.sideExperiencesConfiguration.blankSymbolPaddingConfiguration.blankSpriteName);
			
		// This is neccessary because the offset of the 1st symbol in the strip needs to be changed if we are on the 1st reel
		if(stripList.Count > 0) {
            if(stripList[(manualReplacementStart)].spriteName != m_machineSettings.data.sideExperiencesConfiguration.blankSymbolPaddingConfiguration.blankSpriteName){
				stripList[0].setSymbol(symbolId, replacementSpriteNames, m_machineSettings.HEIGHT_CONFIGURATION );
				manualReplacementStart -= 1;
			}
			
            // Looks at the entry visibleRows from the end and blanks the one just before it: with
            // 10 entries and 3 rows, it checks index 7 and blanks index 6.
            if(stripList[stripList.Count - visibleRows].spriteName != m_machineSettings.data.sideExperiencesConfiguration.blankSymbolPaddingConfiguration.blankSpriteName) {
				stripList[stripList.Count - (visibleRows) - 1].setSymbol(symbolId, replacementSpriteNames, m_machineSettings.HEIGHT_CONFIGURATION );
			}
		}
		
		// Blanks every index whose parity equals manualReplacementStart, below Count - visibleRows
		// - 1. With 10 entries, 3 rows and a start of 1, it blanks indices 1, 3 and 5; a start of
		// 0 blanks the even indices.
		for (int i = 0; i < stripList.Count - visibleRows - 1; ++i)
		{
			if(i % 2 == manualReplacementStart)
			{
				stripList[i].setSymbol(symbolId,replacementSpriteNames, m_machineSettings.HEIGHT_CONFIGURATION );
			}
		}
	}
}

}
