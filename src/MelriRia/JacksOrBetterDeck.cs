/*
 * Holds a 52-card deck of four suits with ranks 1 to 13 cast straight to eCardValue. Shuffle
 * rebuilds the full deck in order, and Top removes and returns the card at a random position; once
 * the deck is empty, the index is 0 and the list access throws.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace MelriRia
{
public class JacksOrBetterDeck : IVideoPokerDeck
{
	private List<VideoPokerCard> _cards;
	
	public JacksOrBetterDeck() 
	{
		_cards = new List<VideoPokerCard>();
		Shuffle();
	}

	// IVideoPokerDeck interface begin
	public VideoPokerCard Top()
	{
		int d = UnityEngine.Random.Range(0, _cards.Count);
		VideoPokerCard top = _cards[d];
		_cards.RemoveAt(d);
		return top;
	}

	public void Shuffle()
	{
		_cards.Clear();
		for (int i = 0; i < 4; ++i)
		{
			eCardsSuit suit = (eCardsSuit)i;
			for (int j = 1; j <= 13; ++j)
			{
				eCardValue value = (eCardValue)j;
				_cards.Add(new VideoPokerCard(suit, value));
			}
		}
	}
	// IVideoPokerDeck interface end
}
}
