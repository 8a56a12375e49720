using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public static class SCREEN_PREFABS
	{
		public const string ADDITIONAL_FREE_SPINS_SYMBOL_PREFAB = "ADDITIONAL_FREE_SPINS_SYMBOL_PREFAB";
	}
}
