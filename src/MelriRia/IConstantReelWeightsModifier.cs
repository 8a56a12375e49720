namespace MelriRia
{
	/// <summary>
	/// Changes a constant-reels machine's reel weights in place before SymbolsGeneratorConstReel draws
	/// the reels.
	/// </summary>
	public interface IConstantReelWeightsModifier
	{
		void modifyVariableReelWeights(int[] weights);
	}
}
