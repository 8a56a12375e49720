/*
 * Shows a Deuces Wild pay table in which each of ten buttons stands for one hand result, and
 * picking a button deals a fixed sample hand of that result onto the five cards in m_cards. Awake
 * builds the ten result entries from the shared pay-table data and gives entry i to button i. It
 * also routes every button click to buttonClick and fades all child sprites and texts in from
 * transparent. After the first pick, a new pick first plays resetHand, which turns all five cards
 * blank, and displayResult deals the new hand only when that flow completes.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;

namespace MelriRia
{
public class DeucesWildPayTable : MonoBehaviour
{
	/// <summary>
	/// Number of buttons and result entries; Awake indexes payTableButtons from 0 to 9, so the
	/// inspector array needs at least this many.
	/// </summary>
	const int BUTTON_COUNT = 10;
	/// <summary>
	/// The five card views that receive the sample hands; resetHand and every branch of
	/// displayResult index 0 through 4.
	/// </summary>
	public VideoPokerCardController[] m_cards;
	public VideoPokerPayTableAttributeButtonController[] payTableButtons;

	/// <summary>
	/// Result entries in button order, filled by init; the Result of entry i picks the branch
	/// displayResult takes for button i.
	/// </summary>
	VideoPokerPayTableAttributeData[] _payTableAttributes;
	/// <summary>
	/// Index of the button whose hand is on show, or -1 before any hand is dealt. It is written
	/// only inside displayResult, so while a reset flow runs it still holds the previous index.
	/// </summary>
	int _currentSelection;

	private tk2dSprite[] 	m_hideList;


	void Awake()
	{
		// init has to run before the loop, because the buttons are handed entries from
		// _payTableAttributes.
		init();
		for (int i = 0; i < BUTTON_COUNT; i++)
		{
			payTableButtons[i].init(i, _payTableAttributes[i]);
			payTableButtons[i].registerToNotifyClick(buttonClick);
		}


		// Each child sprite keeps its RGB but gets alpha 0, and a Fade tween is added from that
		// transparent start; texts below get the same treatment with their own Fade arguments.
		tk2dSprite[] sprites = GetComponentsInChildren<tk2dSprite>();
		
		foreach(tk2dSprite sprite in sprites)
		{
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0);
			Go.addTween(sprite.Fade(0.5f, 1.0f));
		}
		
		TextMeshPro[] texts = GetComponentsInChildren<TextMeshPro>();
		
		foreach(TextMeshPro text in texts)
		{
			text.color = new Color(text.color.r, text.color.g, text.color.b, 0);
			Go.addTween(text.Fade(0.6f, 1.0f));
		}
	}

	/// <summary>
	/// Fixes the button order from slot 0, royal flush, down to slot 9, three of a kind. Each of
	/// these ten keys must exist in the dictionary returned for the deuces-wild theme; otherwise
	/// the indexer throws KeyNotFoundException and Awake stops before any button is set up.
	/// </summary>
	void init()
	{
		// prepate the data
		Dictionary<ePokerResult, VideoPokerPayTableAttributeData> payTable = VideoPokerPayTableData.getPayTableData(eVideoPokerThemes.DUCES_WILD);

		_currentSelection = -1;
		_payTableAttributes = new VideoPokerPayTableAttributeData[BUTTON_COUNT];
		_payTableAttributes[0] = payTable[ePokerResult.POKER_RESULT_ROYALFLUSH];
		_payTableAttributes[1] = payTable[ePokerResult.POKER_RESULT_FOURDUCES];
		_payTableAttributes[2] = payTable[ePokerResult.POKER_RESULT_WILDROYALFLUSH];
		_payTableAttributes[3] = payTable[ePokerResult.POKER_RESULT_FIVEOFAKIND];
		_payTableAttributes[4] = payTable[ePokerResult.POKER_RESULT_STRAIGHTFLUSH];
		_payTableAttributes[5] = payTable[ePokerResult.POKER_RESULT_FOUROFAKIND];
		_payTableAttributes[6] = payTable[ePokerResult.POKER_RESULT_FULLHOUSE];
		_payTableAttributes[7] = payTable[ePokerResult.POKER_RESULT_FLUSH];
		_payTableAttributes[8] = payTable[ePokerResult.POKER_RESULT_STRAIGHT];
		_payTableAttributes[9] = payTable[ePokerResult.POKER_RESULT_THREEOFAKIND];
		
	}

	/// <summary>
	/// Builds, without playing, a flow that flips all five cards to a card with NONE suit and
	/// value. Every flip is inserted at time 0, so they run together; the caller attaches the
	/// completion handler and plays the flow.
	/// </summary>
	GoTweenFlow resetHand()
	{
		GoTweenFlow resetFlow = new GoTweenFlow();
		resetFlow.insert(0, m_cards[0].flipCard(new VideoPokerCard(eCardsSuit.NONE, eCardValue.NONE),true));
		resetFlow.insert(0, m_cards[1].flipCard(new VideoPokerCard(eCardsSuit.NONE, eCardValue.NONE),true));
		var newCards = resetFlow.insert(0, m_cards[2].flipCard(new VideoPokerCard(eCardsSuit.NONE, eCardValue.NONE), false));
		resetFlow.insert(0, m_cards[3].flipCard(new VideoPokerCard(eCardsSuit.NONE, eCardValue.NONE), false));
		var showCards = resetFlow.insert(0, m_cards[4].flipCard(new VideoPokerCard(eCardsSuit.NONE, eCardValue.NONE), false));

		return resetFlow;
	}

	/// <summary>
	/// Stores index as the selection and plays the flips for a fixed hand chosen by the entry's
	/// Result. Each of the ten results set up by init has a branch; any other Result would update
	/// the selection and leave the cards as they are. Cards that are not part of the winning
	/// combination get a Fade once their own flip completes, such as the five of diamonds beside
	/// four aces.
	/// </summary>
	void displayResult(int index)
	{
		_currentSelection = index;
		if (_payTableAttributes[index].Result == ePokerResult.POKER_RESULT_FLUSH)
		{
			m_cards[0].flipCard(new VideoPokerCard(eCardsSuit.SPADES, eCardValue.ACE),true).play();
			m_cards[1].flipCard(new VideoPokerCard(eCardsSuit.SPADES, eCardValue.EIGHT),true).play();
			m_cards[2].flipCard(new VideoPokerCard(eCardsSuit.SPADES, eCardValue.THREE),false).play();
			m_cards[3].flipCard(new VideoPokerCard(eCardsSuit.SPADES, eCardValue.QUEEN),false).play();
			m_cards[4].flipCard(new VideoPokerCard(eCardsSuit.SPADES, eCardValue.JACK),false).play();

		}
		else if (_payTableAttributes[index].Result == ePokerResult.POKER_RESULT_FOUROFAKIND)
		{
			m_cards[0].flipCard(new VideoPokerCard(eCardsSuit.HEARTS, eCardValue.ACE),true).play();
			m_cards[1].flipCard(new VideoPokerCard(eCardsSuit.CLUBS, eCardValue.ACE),true).play();
			m_cards[2].flipCard(new VideoPokerCard(eCardsSuit.DIAMONDS, eCardValue.ACE),false).play();
			m_cards[3].flipCard(new VideoPokerCard(eCardsSuit.SPADES, eCardValue.ACE),false).play();
			
			// The completion handler is set before play, so the Fade on the fifth card starts only
			// after its flip has finished.
			var fourOfAKind = m_cards[4].flipCard(new VideoPokerCard(eCardsSuit.DIAMONDS, eCardValue.FIVE),false);
			fourOfAKind.setOnCompleteHandler((tween)=>
			  {
				  m_cards[4].Fade(0.2f, 0.4f);
			  });
			fourOfAKind.play();
		}
		else if (_payTableAttributes[index].Result == ePokerResult.POKER_RESULT_FULLHOUSE)
		{
			m_cards[0].flipCard(new VideoPokerCard(eCardsSuit.HEARTS, eCardValue.KING),true).play();
			m_cards[1].flipCard(new VideoPokerCard(eCardsSuit.CLUBS, eCardValue.KING),true).play();
			m_cards[2].flipCard(new VideoPokerCard(eCardsSuit.DIAMONDS, eCardValue.KING),false).play();
			m_cards[3].flipCard(new VideoPokerCard(eCardsSuit.SPADES, eCardValue.ACE),false).play();
			m_cards[4].flipCard(new VideoPokerCard(eCardsSuit.HEARTS, eCardValue.ACE),false).play();
			
		}
		else if (_payTableAttributes[index].Result == ePokerResult.POKER_RESULT_FOURDUCES)
		{
			m_cards[0].flipCard(new VideoPokerCard(eCardsSuit.HEARTS, eCardValue.TWO_WILD),true).play();
			m_cards[1].flipCard(new VideoPokerCard(eCardsSuit.SPADES, eCardValue.TWO_WILD),true).play();
			m_cards[2].flipCard(new VideoPokerCard(eCardsSuit.DIAMONDS, eCardValue.TWO_WILD),false).play();
			m_cards[3].flipCard(new VideoPokerCard(eCardsSuit.CLUBS, eCardValue.TWO_WILD),false).play();
			// Four deuces plus a five: only the non-deuce card is faded after its flip.
			var fourAeuces = m_cards[4].flipCard(new VideoPokerCard(eCardsSuit.DIAMONDS, eCardValue.FIVE),false);
			fourAeuces.setOnCompleteHandler((tween)=>
			                                     {
				m_cards[4].Fade(0.2f, 0.4f);
			});
			fourAeuces.play();
			
		}
		else if (_payTableAttributes[index].Result == ePokerResult.POKER_RESULT_ROYALFLUSH)
		{
			m_cards[0].flipCard(new VideoPokerCard(eCardsSuit.DIAMONDS, eCardValue.TEN),true).play();
			m_cards[1].flipCard(new VideoPokerCard(eCardsSuit.DIAMONDS, eCardValue.JACK),true).play();
			m_cards[2].flipCard(new VideoPokerCard(eCardsSuit.DIAMONDS, eCardValue.QUEEN),false).play();
			m_cards[3].flipCard(new VideoPokerCard(eCardsSuit.DIAMONDS, eCardValue.KING),false).play();
			m_cards[4].flipCard(new VideoPokerCard(eCardsSuit.DIAMONDS, eCardValue.ACE),false).play();
			
		}
		else if (_payTableAttributes[index].Result == ePokerResult.POKER_RESULT_WILDROYALFLUSH)
		{
			m_cards[0].flipCard(new VideoPokerCard(eCardsSuit.DIAMONDS, eCardValue.TEN),true).play();
			m_cards[1].flipCard(new VideoPokerCard(eCardsSuit.DIAMONDS, eCardValue.TWO_WILD),true).play();
			m_cards[2].flipCard(new VideoPokerCard(eCardsSuit.DIAMONDS, eCardValue.QUEEN),false).play();
			m_cards[3].flipCard(new VideoPokerCard(eCardsSuit.SPADES, eCardValue.TWO_WILD),false).play();
			m_cards[4].flipCard(new VideoPokerCard(eCardsSuit.DIAMONDS, eCardValue.ACE),false).play();
			
		}
		else if (_payTableAttributes[index].Result == ePokerResult.POKER_RESULT_STRAIGHT)
		{
			//  Test for Straight
			m_cards[0].flipCard(new VideoPokerCard(eCardsSuit.DIAMONDS, eCardValue.ACE),true).play();
			m_cards[1].flipCard(new VideoPokerCard(eCardsSuit.SPADES, eCardValue.TWO),true).play();
			m_cards[2].flipCard(new VideoPokerCard(eCardsSuit.CLUBS, eCardValue.THREE),false).play();
			m_cards[3].flipCard(new VideoPokerCard(eCardsSuit.HEARTS, eCardValue.FOUR),false).play();
			m_cards[4].flipCard(new VideoPokerCard(eCardsSuit.SPADES, eCardValue.FIVE),false).play();
			
		}
		else if (_payTableAttributes[index].Result == ePokerResult.POKER_RESULT_STRAIGHTFLUSH)
		{
			m_cards[0].flipCard(new VideoPokerCard(eCardsSuit.HEARTS, eCardValue.ACE),true).play();
			m_cards[1].flipCard(new VideoPokerCard(eCardsSuit.HEARTS, eCardValue.TWO),true).play();
			m_cards[2].flipCard(new VideoPokerCard(eCardsSuit.HEARTS, eCardValue.THREE),false).play();
			m_cards[3].flipCard(new VideoPokerCard(eCardsSuit.HEARTS, eCardValue.FOUR),false).play();
			m_cards[4].flipCard(new VideoPokerCard(eCardsSuit.HEARTS, eCardValue.FIVE),false).play();
		}
		else if (_payTableAttributes[index].Result == ePokerResult.POKER_RESULT_THREEOFAKIND)
		{
			m_cards[0].flipCard(new VideoPokerCard(eCardsSuit.HEARTS, eCardValue.KING),true).play();
			m_cards[1].flipCard(new VideoPokerCard(eCardsSuit.SPADES, eCardValue.KING),true).play();
			m_cards[2].flipCard(new VideoPokerCard(eCardsSuit.DIAMONDS, eCardValue.KING),false).play();
			// Three kings plus two unrelated cards; the four and the five each get their own
			// handler, so each fades after its own flip.
			var firstCards = m_cards[3].flipCard(new VideoPokerCard(eCardsSuit.HEARTS, eCardValue.FOUR),false);
			firstCards.setOnCompleteHandler((tween)=>
			                                     {
				m_cards[3].Fade(0.2f, 0.4f);
			});
			firstCards.play();
			
			var secondCards = m_cards[4].flipCard(new VideoPokerCard(eCardsSuit.DIAMONDS, eCardValue.FIVE),false);
			secondCards.setOnCompleteHandler((tween)=>
			                                      {
				m_cards[4].Fade(0.2f, 0.4f);
			});
			secondCards.play();
			
		}
		else if (_payTableAttributes[index].Result == ePokerResult.POKER_RESULT_FIVEOFAKIND)
		{
			// Five of a kind made from two kings and three wild deuces.
			m_cards[0].flipCard(new VideoPokerCard(eCardsSuit.HEARTS, eCardValue.KING),true).play();
			m_cards[1].flipCard(new VideoPokerCard(eCardsSuit.SPADES, eCardValue.KING),true).play();
			m_cards[2].flipCard(new VideoPokerCard(eCardsSuit.DIAMONDS, eCardValue.TWO_WILD),false).play();
			m_cards[3].flipCard(new VideoPokerCard(eCardsSuit.HEARTS, eCardValue.TWO_WILD),false).play();
			m_cards[4].flipCard(new VideoPokerCard(eCardsSuit.SPADES, eCardValue.TWO_WILD),false).play();
		}
	}

	/// <summary>
	/// A click on the entry already shown does nothing. With a hand on show, that button's look is
	/// restored and the new hand is dealt from the reset flow's completion handler; with none shown
	/// yet, the hand is dealt at once.
	/// </summary>
	private void buttonClick(int index)
	{
		if (_currentSelection == index)
		{
			return;
		}
		
		if (_currentSelection >= 0)
		{
			payTableButtons[_currentSelection].SetBackToOriginal();
			GoTweenFlow resetFlow = resetHand();
			resetFlow.setOnCompleteHandler((tween)=>
			{
				displayResult(index);
			});
			resetFlow.play();
		}
		else
			displayResult(index);
	}
	

	

}
}
