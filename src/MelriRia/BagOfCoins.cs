using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public static class BagOfCoins
	{
		public static class AssetBundleName
		{
			public const string _PrefabNamespace__Puzzle_Bag_PUZZLE_PIECE_PREFAB = "_PrefabNamespace__Puzzle_Bag_PUZZLE_PIECE_PREFAB";
			public const string _PrefabNamespace__out__symbol_side_bar_Symbol_Swapper_Prefab = "_PrefabNamespace__out__symbol_side_bar_Symbol_Swapper_Prefab";
		}
	}
}
