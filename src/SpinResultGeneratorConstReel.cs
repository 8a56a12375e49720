/// <summary>
/// WILD_VARIABLE marks the places of a constant reel strip that SymbolsGeneratorConstReel fills
/// with the symbol it picks for the spin: the variable entry of ConstantReelsDefinitions.
/// </summary>
public class SpinResultGeneratorConstReel
{
	public const string WILD_VARIABLE = ConstantReelsDefinitions.VARIABLE;
}
