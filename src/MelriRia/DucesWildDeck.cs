/*
 * Holds a 52-card deck in which every two is the wild TWO_WILD value. Shuffle refills the deck in
 * suit and rank order, and Top removes and returns the card at a random position, so the
 * randomness comes from the draw rather than the order.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


namespace MelriRia
{
public class DucesWildDeck : MonoBehaviour, IVideoPokerDeck
{
	private List<VideoPokerCard> _cards;

	public DucesWildDeck()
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
				eCardValue value;
				if (j == 2)
				{
					value = eCardValue.TWO_WILD;
				}
				else
				{
					value = (eCardValue)j;
				}

				_cards.Add(new VideoPokerCard(suit, value));
			}
		}
	}
	// IVideoPokerDeck interface end
}
}
