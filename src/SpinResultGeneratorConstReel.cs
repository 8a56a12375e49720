/// <summary>
/// WILD_VARIABLE marks the places of a constant reel strip that SymbolsGeneratorConstReel fills
/// with the symbol it picks for the spin: the StringTable.Get(63777) runs of ConstantReelsDefinitions,
/// an entry that no getReelItems list holds.
/// </summary>
public class SpinResultGeneratorConstReel
{
	public static readonly string WILD_VARIABLE = StringTable.Get(63777);
}
