using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MelriRia;

public static class Common
{
	public static class Strings
	{
		public const string STICKY_WILD_EFFECT_PREFAB = "STICKY_WILD_EFFECT_PREFAB";
		public const string SYMBOLS_POOL_NAME_TEXT = "SYMBOLS_POOL_NAME_TEXT";
		public const string SYMBOL_PREFAB = "SYMBOL_PREFAB";
	}
}
