/*
 * Serializable list of generated-graphic prefab name entries, starting empty.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace MelriRia
{
	[Serializable]
	public class SymbolGeneratedGraphicPrefabDefinitions
	{
		public List<SymbolGeneratedGraphicPrefabNames> symbolsList = new List<SymbolGeneratedGraphicPrefabNames>();
   	}
}
