/*
 * Looks up sprite names for symbols in symbolsList with List.Find, so the first matching entry
 * wins and later duplicates are ignored.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace MelriRia
{
	[Serializable]
	public class SymbolSpritesDefinitions
	{
		/// <summary>
		/// No initializer; it must be assigned, by serialization or otherwise, before any lookup,
		/// since Find is called on it directly.
		/// </summary>
		public List<SymbolSpriteNames> symbolsList;
	
		public List<string> GetSymbolSpriteNames(OddsData.SYMBOLS symbol)
		{
			SymbolSpriteNames symbolDefinition = symbolsList.Find(x => x.symbol == symbol);
			if(symbolDefinition == null)
			{
				LogManager.sharedManager.LogError("Could not find sprite names for symbol: " + symbol.ToString());
			}
			return symbolDefinition.spriteNames;
		}
		
		public List<string> GetSymbolSpriteNames(OddsData.SYMBOLS symbol, string itemIdentifier)
		{
			// An entry matching the item identifier wins even if its symbol differs; only when
			// none matches does the lookup fall back to the symbol.
			SymbolSpriteNames symbolDefinition = symbolsList.Find(x => x.itemIdentifier == itemIdentifier);
			if(symbolDefinition == null)
			{
				symbolDefinition = symbolsList.Find(x => x.symbol == symbol);
				
				if(symbolDefinition == null)
				{
					LogManager.sharedManager.LogError("Could not find sprite names for symbol: " + symbol.ToString());
				}
			}
			return symbolDefinition.spriteNames;
		}
		
		public List<string> GetTallSymbolSpriteNames(OddsData.SYMBOLS symbol)
		{
			SymbolSpriteNames symbolDefinition = symbolsList.Find(x => x.symbol == symbol);
			return symbolDefinition.tallSpriteNames;
		}
		
		public bool SymbolHasSpriteAnimation(OddsData.SYMBOLS symbol)
		{
			SymbolSpriteNames symbolDefinition = symbolsList.Find(x => x.symbol == symbol);
			// The only lookup here that answers an absent symbol with a plain false.
			if(symbolDefinition != null)
				return symbolDefinition.hasSpriteAnimation;
			else
				return false;
		}	
	}
}
