namespace MelriRia
{
	/// <summary>
	/// Side-experience data of a challenge on one result symbol, holding the symbol it belongs to.
	/// </summary>
	public interface IChallengeSymbolData : ISideExperienceSymbolData
	{
		Symbol Symbol { get; set; }
	}
}
