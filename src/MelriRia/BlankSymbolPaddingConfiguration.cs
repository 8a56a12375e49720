using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class BlankSymbolPaddingConfiguration
	{
		public string blankSpriteName;
		public List<float> firstSymbolBlankOnReelOdds;
		public bool hasBlankPadding;
		public OddsData.SYMBOLS symbolIdentifier;
	}
}
