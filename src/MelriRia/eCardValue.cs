namespace MelriRia
{
	/// <summary>
	/// A video-poker card's value. ACE to KING are the ranks 1 to 13, because the decks build cards
	/// by casting the rank and VideoPokerHand counts cards by the value; NONE is no card (the card
	/// back) and TWO_WILD is the wild deuce of Deuces Wild, outside the ranks.
	/// </summary>
	public enum eCardValue
	{
		NONE = 0,
		ACE = 1,
		TWO = 2,
		THREE = 3,
		FOUR = 4,
		FIVE = 5,
		SIX = 6,
		SEVEN = 7,
		EIGHT = 8,
		NINE = 9,
		TEN = 10,
		JACK = 11,
		QUEEN = 12,
		KING = 13,
		TWO_WILD = 14
	}
}
