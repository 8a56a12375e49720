/*
 * Classifies a five-card video poker hand in which TWO_WILD cards stand in for any value, and
 * marks which of its cards form the win. findPokerMatches counts values and wilds, then runs its
 * checks in a fixed order: high pair, pairs and of-a-kind, two pair, full house, straight, flush
 * with its straight and royal forms, then four wilds. Most later checks overwrite the result set
 * by earlier ones. Straights are found by calcIsStraight on a 15-slot table in which an ace fills
 * both slot 1 and slot 14. The hand must hold exactly five cards before findPokerMatches runs, and
 * WininngCards is only filled by that call.
 */
using UnityEngine;

namespace MelriRia{
public class VideoPokerHand : MonoBehaviour
{
	/// <summary>
	/// Every loop bound and array size below that walks the hand depends on this count.
	/// </summary>
	const int cardsInHand = 5;
	/// <summary>
	/// Takes the array only when it holds exactly five cards; otherwise it logs an error and leaves
	/// hand unassigned.
	/// </summary>
	public VideoPokerHand(VideoPokerCard[] hand)
	{
		if(hand.Length == VideoPokerHand.cardsInHand)
		{
			this.hand = hand;
		}
		else
		{
			Debug.LogError("Num of cards can only be " + VideoPokerHand.cardsInHand);
		}
	}
	
	public VideoPokerCard[] Hand { get{return hand;}
		// A wrong-length array is rejected with an error log, and the previous hand stays in
		// place.
		set
		{
			if(value.Length == VideoPokerHand.cardsInHand)
			{
				hand = value;
			}
			else
			{
				Debug.LogError("Num of cards can only be " + VideoPokerHand.cardsInHand);
			}
		}
	}
	
	/// <summary>
	/// Stays null until findPokerMatches has run; each call replaces it with a new five-entry
	/// array.
	/// </summary>
	public bool[] WininngCards {get {return winningCards;}}
	
	public ePokerResult findPokerMatches()
	{
		ePokerResult result = ePokerResult.POKER_RESULT_NONE; //by defult the hand is trash
		// Tracks the highest non-wild value seen; once an ace has been seen it stays ACE whatever
		// follows.
		eCardValue highestCard = eCardValue.NONE;
		// Per-value counts indexed by the card's value cast to int; wild cards are not counted
		// here.
		int[] cardsCount = new int[14];
		
		
		
		//TWO WILDS
		int numOfTwoWilds = 0;
		
		
		
		
		//PAIRS
		for(int i=0; i < VideoPokerHand.cardsInHand; i++)
		{
			if(hand[i].Value == eCardValue.TWO_WILD)
			{
				numOfTwoWilds++;
				// Wild cards skip both the value count and the high-card tracking.
				continue;
			}
			int value = (int)hand[i].Value;
			cardsCount[value]++;
			
			if((int)hand[i].Value > (int)highestCard && highestCard != eCardValue.ACE)
			{
				highestCard = hand[i].Value;
			}
			
			if(hand[i].Value == eCardValue.ACE)
			{
				highestCard = eCardValue.ACE;
			}
		}
		
		//JACK OR HIGHER
		int jacks = cardsCount[(int)eCardValue.JACK];
		int queen = cardsCount[(int)eCardValue.QUEEN];
		int kings = cardsCount[(int)eCardValue.KING];
		int aces = cardsCount[(int)eCardValue.ACE];
		
		// Only a natural pair counts here: exactly two of the same rank, with no wilds added.
		if(jacks == 2 || queen == 2 || kings == 2 || aces == 2)
		{
			result = ePokerResult.POKER_RESULT_JACKORHIGHER;
		}
		
		int numOfPairs = 0;
		// A spare single wild can turn the first single card it meets into a pair; wildsCounter
		// drops on every counted pair.
		int wildsCounter = numOfTwoWilds;
		
		for(int i=1; i < 14; i++)
		{
			if(cardsCount[i] == 2 || (cardsCount[i] == 1 && wildsCounter == 1))
			{
				numOfPairs++;
				wildsCounter--;
			}
			
			// Each of these tests asks whether one rank's natural count plus all wilds reaches the
			// target: 3 for three of a kind, 4 for four, 5 for five. Example: two queens and two
			// wilds pass the four test, and the loop stops.
			if(cardsCount[i] == 3 || (cardsCount[i] == 2 && numOfTwoWilds == 1) || (cardsCount[i] == 1 && numOfTwoWilds == 2))
			{
				result = ePokerResult.POKER_RESULT_THREEOFAKIND;
			}
			
			// Four and five of a kind end the scan, so the first rank that reaches them decides
			// the result.
			if(cardsCount[i] == 4 && numOfTwoWilds == 0 || (cardsCount[i] == 3 && numOfTwoWilds == 1) || (cardsCount[i] == 2 && numOfTwoWilds == 2) || (cardsCount[i] == 1 && numOfTwoWilds == 3))
			{
				result = ePokerResult.POKER_RESULT_FOUROFAKIND;
				break;
			}
			
			if((cardsCount[i] == 4 && numOfTwoWilds == 1) || (cardsCount[i] == 3 && numOfTwoWilds == 2) || (cardsCount[i] == 2 && numOfTwoWilds == 3))
			{
				result = ePokerResult.POKER_RESULT_FIVEOFAKIND;
				break;
			}
		}
		
		// Two pair applies only when nothing ranked three of a kind or higher was found.
		if((int)result < (int)ePokerResult.POKER_RESULT_THREEOFAKIND &&  numOfPairs == 2)
		{
			result = ePokerResult.POKER_RESULT_TWOPAIR;
		}
		
		//FULL HOUSE
		//FULL HOUSE - (3 of a kind and pair)
		
		
		if(numOfTwoWilds < 3)
		{
			// Counts position pairs (i, j) with equal values, including two wilds matching each
			// other. Each match weighs 1 with no wilds, 2 with one wild and 3 with two. Only a
			// total of 4 gives a full house: three kings and two fives give 3 + 1 = 4, and with
			// one wild, two natural pairs give 2 + 2 = 4.
			int numOfPairsForFuller = 0; //I double count the pair, i need to check if it's a full
			wildsCounter = numOfTwoWilds;
			
			for(int i=0; i < VideoPokerHand.cardsInHand; i++)
			{
				for(int j=i+1; j < VideoPokerHand.cardsInHand; j++)
				{
					if(hand[i].Value == hand[j].Value && numOfTwoWilds == 2)
					{
						numOfPairsForFuller += 3;
						wildsCounter = 0;
					}
					else if(hand[i].Value == hand[j].Value && numOfTwoWilds == 1)
					{
						numOfPairsForFuller += 2;
						wildsCounter = 0;
					}
					else if(hand[i].Value == hand[j].Value)
					{
						numOfPairsForFuller++;
					}
				}
				
			}
			
			if(numOfPairsForFuller == 4)
			{
				result = ePokerResult.POKER_RESULT_FULLHOUSE;
			}
		}
		
		
		
		
		
		
		//STANDARD
		int[] numberOfCardsFoundBetwen1_13 = new int[15];
		// The flush test takes the suit of the last non-wild card as its reference. The hand is a
		// flush when the non-wild cards of that suit plus all wilds make five.
		int numOfWinningCards = 0;
		eCardsSuit numOfWinningCardsSuit = eCardsSuit.NONE;
		
		for(int i=0; i < VideoPokerHand.cardsInHand; i++)
		{
			if(hand[i].Value != eCardValue.TWO_WILD)
			{
				numOfWinningCardsSuit = hand[i].Suit;
			}
		}
		
		for(int i=0; i < 15; i++)
		{
			numberOfCardsFoundBetwen1_13[i] = 0;
		}
		
		//EDGE COUNTER
		for( int i=0; i < VideoPokerHand.cardsInHand; i++)
		{
			if(hand[i].Value != eCardValue.TWO_WILD)
			{
				// An ace is counted in both slot 1 and slot 14, so calcIsStraight can place it at
				// either end of a run.
				if(hand[i].Value == eCardValue.ACE)
				{
					
					numberOfCardsFoundBetwen1_13[14]++;
					numberOfCardsFoundBetwen1_13[1]++;
				}
				else
				{
					numberOfCardsFoundBetwen1_13[(int)hand[i].Value]++;
				}
				
				if(hand[i].Suit == numOfWinningCardsSuit)
				{
					numOfWinningCards++;
				}
			}
		}
		
		// Wilds join any suit, so they count toward the five.
		numOfWinningCards+= numOfTwoWilds;
		
		
		int isStraight = calcIsStraight(numberOfCardsFoundBetwen1_13,  numOfTwoWilds);
		
		// A plain straight needs fewer than three wilds, but the flush checks below read
		// isStraight whatever the wild count.
		if(isStraight > 0 && numOfTwoWilds < 3)
		{
			//STRAIGHT OK
			result = ePokerResult.POKER_RESULT_STRAIGHT;
		}
		
		//FLUSH
		//all cards the same type (num od wins == 5)
		if(numOfWinningCards == cardsInHand)
		{
			// A flush replaces only lower results, but a run from calcIsStraight then overrides
			// it: 1 gives a straight flush, 2 a royal, wild or natural.
			result = (int)result < (int)ePokerResult.POKER_RESULT_FLUSH ? ePokerResult.POKER_RESULT_FLUSH : (ePokerResult)result;
			
			if(isStraight == 1)
			{
				result = ePokerResult.POKER_RESULT_STRAIGHTFLUSH;
			}
			
			if(isStraight == 2)
			{
				//is 10/A/J/K/Q
				if(numOfTwoWilds > 0)
				{
					result = ePokerResult.POKER_RESULT_WILDROYALFLUSH;
				}
				else
				{
					result = ePokerResult.POKER_RESULT_ROYALFLUSH;
				}
			}
			
		}
		
		
		//FOUR WILDS
		if(numOfTwoWilds == 4 && result != ePokerResult.POKER_RESULT_ROYALFLUSH)
		{
			// Four wilds give four deuces, which replaces any result other than a natural royal
			// flush.
			result = ePokerResult.POKER_RESULT_FOURDUCES;
		}
		
		
		//winnings
		winningCards = new bool[cardsInHand];
		// winningCards is rebuilt on every call, so a hand with no win leaves all five entries
		// false.
		if(result == ePokerResult.POKER_RESULT_NONE)
		{
			return result;
		}
		
		if(result == ePokerResult.POKER_RESULT_JACKORHIGHER)
		{
			for(int i=0; i < cardsInHand; i++)
			{
				// Marks only the cards of the rank that made the natural high pair.
				if(hand[i].Value == eCardValue.JACK && jacks == 2 ||
				   hand[i].Value == eCardValue.QUEEN && queen == 2|| 
				   hand[i].Value == eCardValue.KING && kings == 2 || 
				   hand[i].Value == eCardValue.ACE && aces == 2)
				{
					winningCards[i] = true;
				}
			}
		}
		else
		{
			if(result == ePokerResult.POKER_RESULT_FOURDUCES)
			{
				for(int i=0; i < cardsInHand; i++)
				{
					if(hand[i].Value == eCardValue.TWO_WILD)
					{
						winningCards[i] = true;
					}
				}
			}
			else if(((int)result > (int)ePokerResult.POKER_RESULT_JACKORHIGHER && (int)result < (int)ePokerResult.POKER_RESULT_STRAIGHT) || result == ePokerResult.POKER_RESULT_FOUROFAKIND)
			{
				// For results ranked strictly between JACKORHIGHER and STRAIGHT, and for four of a
				// kind, wilds and every card whose value appears more than once are marked.
				for(int i=0; i < cardsInHand; i++)
				{
					if(hand[i].Value == eCardValue.TWO_WILD)
					{
						winningCards[i] = true;
					}
					else
					{
						int s = (int)hand[i].Value;
						if(cardsCount[s] > 1)
						{
							winningCards[i] = true;
						}
						else if(result == ePokerResult.POKER_RESULT_FOUROFAKIND && s == (int)highestCard &&  cardsCount[s] == 1 && numOfTwoWilds == 3)
						{
							// With three wilds, four of a kind can rest on a single card, and that
							// card is marked when it holds the highest value.
							winningCards[i] = true;
						}
					}
				}
				
				
				// Two wilds with three singles make three of a kind on no repeated value, so the
				// cards of the highest value are marked with them.
				if(result == ePokerResult.POKER_RESULT_THREEOFAKIND && numOfTwoWilds == 2)
				{
					for(int i=0; i < cardsInHand; i++)
					{
						if(hand[i].Value == (eCardValue)highestCard)
						{
							winningCards[i] = true;
						}
					}
				}
			}
			else if((int)result > (int)ePokerResult.POKER_RESULT_JACKORHIGHER)
			{
				// Any remaining result ranked above JACKORHIGHER marks all five cards.
				for(int i=0; i < winningCards.Length; i++)
				{
					winningCards[i] = true;
				}
			}
		}
		return result;
	}
	
	/// <summary>
	/// Returns 0 for no straight, 1 for a five-slot run and 2 for a run ending at slot 14, the
	/// ace-high end. With wilds it fills each empty slot from 1 to 14 in turn and recurses with one
	/// wild fewer, keeping the best answer and stopping early at 2. For example, slots 5, 6, 7 and
	/// 9 plus one wild become a run when slot 8 is filled.
	/// </summary>
	public int calcIsStraight(int[] foundCardsBetween, int numOfWilds)
	{
		if(numOfWilds == 0)
		{
			int counter = 0;
			
			int isStraight = 0;
			for(int i=0; i < 15; i++)
			{
				// A run needs exactly one card per slot; an empty slot or a repeated value resets
				// the count.
				if(foundCardsBetween[i] == 1)
				{
					counter++;
				}
				else
				{
					counter = 0;
				}
				
				if(counter == 5)
				{
					if( i == 14)
					{
						isStraight = 2;
					}
					else
					{
						isStraight = 1;
					}
					
					break;
				}
			}
			
			return isStraight;
			
		} else if (numOfWilds == 1)
		{
			int isStraight = 0;
			for(int i=1; i < 15; i++)
			{
				if(foundCardsBetween[i] == 0)
				{
					// The clone leaves the caller's table unchanged for the next slot tried.
					int[] newData = (int[])foundCardsBetween.Clone();
					newData[i] = 1;
					
					// The best run wins: a royal (2) over another straight (1).
					isStraight = Mathf.Max(isStraight, calcIsStraight(newData, 0));
					if(isStraight == 2)
					{
						break;
					}
				}
			}
			
			return isStraight;
			
		} else if (numOfWilds == 2)
		{
			int isStraight = 0;
			for(int i=1; i < 15; i++)
			{
				if(foundCardsBetween[i] == 0)
				{
					int[] newData = (int[])foundCardsBetween.Clone();
					newData[i] = 1;
					
					// The best run wins: a royal (2) over another straight (1).
					isStraight = Mathf.Max(isStraight, calcIsStraight(newData, 1));
					if(isStraight == 2)
					{
						break;
					}
				}
			}
			
			return isStraight;
			
		} else if (numOfWilds == 3)
		{
			int isStraight = 0;
			for(int i=1; i < 15; i++)
			{
				if(foundCardsBetween[i] == 0)
				{
					int[] newData = (int[])foundCardsBetween.Clone();
					newData[i] = 1;
					
					// The best run wins: a royal (2) over another straight (1).
					isStraight = Mathf.Max(isStraight, calcIsStraight(newData, 2));
					if(isStraight == 2)
					{
						break;
					}
				}
			}
			
			return isStraight;
			
		} else  //4 dusics
		{
			// With four wilds, a single card in slot TEN, JACK, QUEEN, KING or 14 can be completed
			// into a royal run, so 2 is returned; any other single card gives 1.
			if(foundCardsBetween[(int)eCardValue.TEN] == 1 ||
			   foundCardsBetween[(int)eCardValue.JACK] == 1 ||
			   foundCardsBetween[(int)eCardValue.QUEEN] == 1 ||
			   foundCardsBetween[(int)eCardValue.KING] == 1 ||
			   foundCardsBetween[14] == 1 )
			{
				return 2;
			}
			else
			{
				return 1;
			}
		}
		
	}
	
	private VideoPokerCard[] hand;
	private bool[] winningCards;
}
}
