using System;
using System.Collections.Generic;

/// <summary>
/// The odds of one reel: a weight for each symbol, or for each item of a symbol, from which the
/// symbols generators draw (DefaultOddsData, OddService).
/// </summary>
public class OddsData
{
	/// <summary>
	/// The symbol kinds. The values are indices: the server's odds arrays list NORMAL_1 to
	/// NORMAL_8, SCATTER, BONUS, WILD and JACKPOT in this order (OddService), the height
	/// configuration's size array is indexed by them (SymbolsData.getSizesInArray), and a result
	/// symbol's identifier holds them as numbers (WILD is 10).
	/// </summary>
	public enum SYMBOLS
	{
		NORMAL_1 = 0,
		NORMAL_2 = 1,
		NORMAL_3 = 2,
		NORMAL_4 = 3,
		NORMAL_5 = 4,
		NORMAL_6 = 5,
		NORMAL_7 = 6,
		NORMAL_8 = 7,
		SCATTER = 8,
		BONUS = 9,
		WILD = 10,
		JACKPOT = 11,
		MYSTERY_BOX = 12,
		NORMAL_9 = 13,
		WILD_EXPANDED = 14,
		WILD_MULTI = 15,
		WILD_PATH = 16,
		LOW0 = 17
	}

	/// <summary>
	/// The number of symbol kinds: the row count of a machine's symbol odds tables.
	/// </summary>
	public static int SYMBOLS_NUM = Enum.GetValues(typeof(SYMBOLS)).Length;

	private readonly Dictionary<SYMBOLS, int> symbolOdds = new Dictionary<SYMBOLS, int>();
	private readonly Dictionary<string, int> itemOdds = new Dictionary<string, int>();
	private readonly Dictionary<string, SYMBOLS> itemSymbols = new Dictionary<string, SYMBOLS>();

	public OddsData(OddsData other)
	{
		symbolOdds = new Dictionary<SYMBOLS, int>(other.symbolOdds);
		itemOdds = new Dictionary<string, int>(other.itemOdds);
		itemSymbols = new Dictionary<string, SYMBOLS>(other.itemSymbols);
	}

	public OddsData()
	{
	}

	public OddsData Clone()
	{
		return new OddsData(this);
	}

	/// <summary>
	/// The odds of one item as set by setOddsForSymbol: its symbol kind and weight (probability);
	/// an item without a weight of its own has probability 0.
	/// </summary>
	public MelriRia.SymbolOddsData getOddForSymbol(string itemIdentifier)
	{
		MelriRia.SymbolOddsData odds = new MelriRia.SymbolOddsData { itemIdentifier = itemIdentifier };
		if (itemOdds.ContainsKey(itemIdentifier))
		{
			odds.symbolType = itemSymbols[itemIdentifier];
			odds.probability = itemOdds[itemIdentifier];
		}
		return odds;
	}

	/// <summary>
	/// The weight of a symbol kind, drawn as the configuration's default item of that kind.
	/// </summary>
	public void setOddForSymbol(SYMBOLS symbol, int odds)
	{
		symbolOdds[symbol] = odds;
	}

	/// <summary>
	/// The weight of one item (one look) of a symbol kind, beside the kind's own weight.
	/// </summary>
	public void setOddsForSymbol(SYMBOLS symbol, string itemIdentifier, int odds)
	{
		itemOdds[itemIdentifier] = odds;
		itemSymbols[itemIdentifier] = symbol;
	}

	/// <summary>
	/// The weighted items to draw from: each kind's weight under its default item of the
	/// configuration (kinds the configuration lacks are left out), then the items' own weights.
	/// </summary>
	public List<KeyValuePair<MelriRia.SymbolOddsData, int>> getWeightedItems(MelriRia.HeightConfiguration configuration)
	{
		List<KeyValuePair<MelriRia.SymbolOddsData, int>> items = new List<KeyValuePair<MelriRia.SymbolOddsData, int>>();
		foreach (KeyValuePair<SYMBOLS, int> odds in symbolOdds)
		{
			string itemIdentifier = configuration.getDefaultIdentifierForType(odds.Key);
			if (itemIdentifier != null && 0 < odds.Value)
			{
				items.Add(new KeyValuePair<MelriRia.SymbolOddsData, int>(new MelriRia.SymbolOddsData { itemIdentifier = itemIdentifier, symbolType = odds.Key }, odds.Value));
			}
		}
		foreach (KeyValuePair<string, int> odds in itemOdds)
		{
			if (0 < odds.Value)
			{
				items.Add(new KeyValuePair<MelriRia.SymbolOddsData, int>(new MelriRia.SymbolOddsData { itemIdentifier = odds.Key, symbolType = itemSymbols[odds.Key] }, odds.Value));
			}
		}
		return items;
	}
}
