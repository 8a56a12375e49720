/// <summary>
/// Names shared by the reel code: the prefabs that SymbolsPool and SymbolAnimator load and the
/// name of the pool's container object.
/// </summary>
public static class Common
{
	public static class Strings
	{
		public const string STICKY_WILD_EFFECT_PREFAB = "StickyWildEffect";
		public const string SYMBOLS_POOL_NAME_TEXT = "SymbolsPool";
		public const string SYMBOL_PREFAB = "Symbol";
	}
}
