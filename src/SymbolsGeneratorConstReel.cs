/*
 * Produces a grid of symbol names for one spin from fixed reel strips looked up by machine tag.
 * Each spin first replaces placeholder entries on the strips with a symbol drawn using weights
 * from ConstantReelsDefinitions. It then picks one stop per reel and reads a window of rows from
 * it, wrapping past the strip's end. The active strips can be swapped for free-spin or other
 * tagged strips, and each swap rebuilds the per-position stop weights to match the new lengths.
 */
using UnityEngine;
using System.Collections.Generic;

public class SymbolsGeneratorConstReel : ISymbolsGenerator {
    private const string SCATTER_KEY = "_scatter";

    private bool m_IsFreeSpin;

    // stores the original reel, could have different reels in freespins
    string m_MachineTag;

    /// <summary>
    /// Active strips, one array of symbol names per reel; WeightReels writes drawn symbols into
    /// these arrays in place.
    /// </summary>
    public string[][] reelArray;
    /// <summary>
    /// One weight per strip position, used by getRand to choose each reel's stop. Its lengths must
    /// match reelArray, so every change of strips calls setWeightArrayUniform.
    /// </summary>
    public int[][] reelWeights;

    /// <summary>
    /// Modifiers are kept in registration order without duplicates, and each is handed the weights
    /// array before every draw.
    /// </summary>
    List<MelriRia.IConstantReelWeightsModifier> m_ReelWeightModifiers = new List<MelriRia.IConstantReelWeightsModifier>();

    /// <summary>
    /// Holds the variable symbol kept through free spins on machines with that behavior; null means
    /// none has been chosen yet.
    /// </summary>
    string m_CurrentFreeSpinVariableString = string.Empty;

    public SymbolsGeneratorConstReel(string machineTag){
        m_MachineTag = machineTag;
        resetReelToOriginalReel();
        setWeightArrayUniform();
    }   
    public void setIsFreeSpin(bool isFreeSpin){
        m_IsFreeSpin = isFreeSpin;

        // Strips change only when the machine defines free-spin strips, read from the tag plus
        // _freespin. Otherwise only the flag changes, which WeightReels still reads.
        if (ConstantReelsDefinitions.hasFreeSpinsReel(m_MachineTag)) {
            if (isFreeSpin) {
                reelArray = ConstantReelsDefinitions.getConstantReelsDefinitions(m_MachineTag + "_freespin");
            } else {
                reelArray = ConstantReelsDefinitions.getConstantReelsDefinitions(m_MachineTag);
            }
            setWeightArrayUniform();
        }
    }

    public void addReelWeightModifier(MelriRia.IConstantReelWeightsModifier reelWeightModifier) {
        if (!m_ReelWeightModifiers.Contains(reelWeightModifier)) {
            m_ReelWeightModifiers.Add(reelWeightModifier);
        }
    }

    public string[][] generate(int columns,int rows, List< OddsData > oddsList){
        // Placeholders are resolved before stops are drawn, so the grid shows drawn symbols rather
        // than WILD_VARIABLE. columns must not exceed the number of strips.
        WeightReels(reelArray, m_MachineTag, m_IsFreeSpin);

        string[][] rtval = new string[columns][];
        int rand = 0;
        for(int i = 0; i < columns; ++i){
            rtval[i] = new string[rows];

            rand = getRand(i);

            //fill in reverse
            for(int j = rows-1; j >=0; --j){          
                // Rows are read downward from the stop and wrap to the strip start, since the else
                // index reduces to j + rand - Length. With a strip of 20 and stop 18, three rows
                // read indices 18, 19 and 0.
                if( (j + rand) < reelArray[i].Length ){
                    rtval[i][j] = reelArray[i][j+rand];
                }
                else{
                    rtval[i][j] = reelArray[i][j - 1 - (reelArray[i].Length - rand - 1)];
                }
            }
        }

        // Without this reload, placeholders replaced in reelArray this spin stay as the drawn
        // symbol on later spins. The reload uses the base tag, so free-spin strips are replaced
        // too.
        if(ConstantReelsDefinitions.ShouldResetReelAfterSpin(m_MachineTag)){
            resetReelToOriginalReel();
        }

        return rtval;
    }

    /// <summary>
    /// Picks an item by subtracting weights from a draw in 1..total. With weights {2, 1, 3} and a
    /// draw of 3, it passes item 0 and stops on item 1. If all weights are 0 the draw is 1 and
    /// never reaches zero, so items[0] is returned. Null items or weights give null.
    /// </summary>
    private string GetRandomSymbolWeighted( string reel, int[] weights ) {
        string[] items = ConstantReelsDefinitions.getReelItems(reel);

        if ( items == null || weights == null ) {
            return null;
        }

        int totalWeight = 0;
        for ( int i = 0; i < weights.Length; i++ ) {
            totalWeight += weights[i];
        }

        int rand = Random.Range( 1, totalWeight + 1 ); 

        for ( int i = 0; i < weights.Length; i++ ) {
            rand -= weights[i]; 
            if ( rand <= 0 ) {
                return items[i];
            }
        }

        return items[0];
    }

    private void  WeightReels( string[][] reelContents, string machineTag, bool isFreeSpin ) {
        // start by getting reel weighting.
        int[] weights = ConstantReelsDefinitions.getReelWeights(machineTag, isFreeSpin);

        // allow cascades to disallow variables or other behavior where there is machine constant behavior.
        foreach( MelriRia.IConstantReelWeightsModifier reelWeightModifier in m_ReelWeightModifiers ) {
            reelWeightModifier.modifyVariableReelWeights( weights );
        }
        string symbolForVariable = null;

        // only choose a single symbol if the machine has that constant behavior.  Otherwise choose a different variable value for each reel.
        if ( isFreeSpin && ConstantReelsDefinitions.machineHasConstantVariableInFreeSpins(machineTag)) {
            if ( m_CurrentFreeSpinVariableString == null ) {
                m_CurrentFreeSpinVariableString = GetRandomSymbolWeighted( machineTag, weights );
            }
            symbolForVariable = m_CurrentFreeSpinVariableString;
        } else {
            m_CurrentFreeSpinVariableString = null;
            symbolForVariable = GetRandomSymbolWeighted( machineTag, weights );
        }


        List<string> weightString = ConstantReelsDefinitions.getVariableWeightStrings( machineTag );
        
        Dictionary<int, string> overrideableSymbol = new Dictionary<int, string>();

        // With no drawn symbol, the placeholders on the strips stay unchanged.
        if ( symbolForVariable == null ) {
            return;
        }

        // Only in the base game, and only when the drawn symbol has its own weight strings, each
        // reel with weights gets its own override symbol. Reels whose weights come back null keep
        // the shared symbol.
        if ( !isFreeSpin && weightString != null ) {
            if ( weightString.Contains(symbolForVariable) ) {
                for ( int i = 0; i < reelContents.Length; i++ ) {
                    
                    int[] reelWeights = ConstantReelsDefinitions.getReelWeightsForVariable(machineTag, symbolForVariable, i);
                    if ( reelWeights != null ) {
                        overrideableSymbol[i] = GetRandomSymbolWeighted(machineTag, reelWeights);
                    } 
                }
            }
        } 

        for ( int i = 0; i < reelContents.Length; i++ ) {
            for ( int j = 0; j < reelContents[i].Length; j++ ) {
                if ( reelContents[i][j].Equals( SpinResultGeneratorConstReel.WILD_VARIABLE ) ) {
                    if ( overrideableSymbol.Count > 0 ) {
                        if ( overrideableSymbol.ContainsKey( i ) ) {
                            reelContents[i][j] = overrideableSymbol[i];
                            continue;
                        }
                    }

                    reelContents[i][j] = symbolForVariable;
                }

            }
        }
    }

    /// <summary>
    /// Uses the same subtract-until-zero draw over this reel's stop weights. With uniform weights
    /// every stop is equally likely, and a total of 0 returns stop 0.
    /// </summary>
    private int getRand(int reel){
        int total = 0;
        for(int i = 0; i < reelWeights[reel].Length; ++i){
            total += reelWeights[reel][i];
        }

        int rand = Random.Range(1, total+1);

        for(int i = 0; i < reelWeights[reel].Length; ++i){
            rand -= reelWeights[reel][i];
            if( rand <= 0){
                return i;
            }
        }

        return 0;
    }

    public void setWeightArrayUniform(){
        reelWeights = new int[reelArray.Length][];

        for(int i = 0; i < reelArray.Length; ++i){
            reelWeights[i] = new int[reelArray[i].Length];

            for(int j = 0; j < reelArray[i].Length; ++j){
                reelWeights[i][j] = 1;
            }
        }
    }

    public static  string[][] GetConstantReelsDefinitionsByMachineTag(string machineTag){
		return	ConstantReelsDefinitions.getConstantReelsDefinitions(machineTag);
    }

	/// <summary>
	/// Replaces the active strips and rebuilds reelWeights to their lengths.
	/// </summary>
	public void SetConstantReelsDefinitionsByTag(string  Tag ){
        // m_MachineTag is left unchanged, so WeightReels and later resets still use the original
        // tag.
        reelArray = ConstantReelsDefinitions.getConstantReelsDefinitions(Tag);
        setWeightArrayUniform();
    }

	public void resetReelToOriginalReel(){
		reelArray = ConstantReelsDefinitions.getConstantReelsDefinitions(m_MachineTag);
        setWeightArrayUniform();
    }
}
