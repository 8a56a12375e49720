using System;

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

	public OddsData(OddsData other) { throw new NotImplementedException(); }
	public OddsData() { throw new NotImplementedException(); }

	public OddsData Clone() { throw new NotImplementedException(); }
	public FlyingSackData getOddForSymbol(string itemIdentifier) { throw new NotImplementedException(); }
	public void setOddForSymbol(SYMBOLS symbol, int odds) { throw new NotImplementedException(); }
	public void setOddsForSymbol(SYMBOLS symbol, string itemIdentifier, int odds) { throw new NotImplementedException(); }
}
