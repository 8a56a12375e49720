namespace MelriRia
{
	/// <summary>
	/// Names of screen prefabs loaded by name (the additional-free-spins build-up loaded by
	/// AdditionalFreeSpinsFromSymbolDisplayer).
	/// </summary>
	public static class SCREEN_PREFABS
	{
		public const string ADDITIONAL_FREE_SPINS_SYMBOL_PREFAB = "AdditionalFreeSpinsFromSymbolBuildUpPrefab";
	}
}
