using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MelriRia;

public class OddsData
{
	public enum SYMBOLS
	{
		NORMAL_1,
		NORMAL_2,
		NORMAL_3,
		NORMAL_4,
		NORMAL_5,
		NORMAL_6,
		NORMAL_7,
		NORMAL_8,
		NORMAL_9,
		WILD,
		SCATTER,
		BONUS,
		JACKPOT,
		MYSTERY_BOX,
		WILD_EXPANDED,
		WILD_MULTI,
		WILD_PATH,
		LOW0
	}

	public static int SYMBOLS_NUM;

	public OddsData(OddsData oddsData) { throw new NotImplementedException(); }
	public OddsData() { throw new NotImplementedException(); }

	public OddsData Clone() { throw new NotImplementedException(); }
	public FlyingSackData getOddForSymbol(string text) { throw new NotImplementedException(); }
	public void setOddForSymbol(SYMBOLS symbols, int number) { throw new NotImplementedException(); }
	public void setOddsForSymbol(SYMBOLS symbols, string text, int number) { throw new NotImplementedException(); }
}
