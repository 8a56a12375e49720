using System;
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// A machine's setting (in SideExperiencesConfiguration) for padding reels with blank symbols:
	/// the blank's symbol and sprite, and per reel the odds that its first symbol is a blank.
	/// </summary>
	[Serializable]
	public class BlankSymbolPaddingConfiguration
	{
		public string blankSpriteName;
		public List<float> firstSymbolBlankOnReelOdds;
		public bool hasBlankPadding;
		public OddsData.SYMBOLS symbolIdentifier;
	}
}
