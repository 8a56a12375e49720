namespace MelriRia
{
	/// <summary>
	/// Prefab names used by the reel side features: the puzzle piece (ReelPuzzleSideExperience) and
	/// the symbol swapper (ReelSymbolSwappingSideExperience).
	/// </summary>
	public static class BagOfCoins
	{
		public static class AssetBundleName
		{
			public const string _PrefabNamespace__Puzzle_Bag_PUZZLE_PIECE_PREFAB = "PuzzleBag/PuzzlePiece";
			public const string _PrefabNamespace__out__symbol_side_bar_Symbol_Swapper_Prefab = "SymbolSideBarSideExperience/SymbolSwapper";
		}
	}
}
