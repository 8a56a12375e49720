/*
 * Shows an interactive Jacks or Better pay table: nine buttons, each bound to one winning hand's
 * pay data, and five card controllers that act out a sample hand for whichever button is clicked.
 * Awake loads the pay data in rank order, binds each button to its entry and to the click
 * callback, then fades every sprite and text in from transparent. A click flips the shown hand to
 * card backs and, once that flow finishes, flips in the sample for the new row; the first click
 * skips the reset. m_curIndex, starting at -1, records which row is on display.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Valtalio.Utility;

namespace MelriRia {
    public class JacksOrBetterPayTable : MonoBehaviour {
        /// <summary>
        /// The loops in Awake and init assume that payTableButtons and m_payTableData both hold at
        /// least this many entries; index i of one pairs with index i of the other.
        /// </summary>
        private const int NUMBER_OF_BUTTONS = 9;
        /// <summary>
        /// Cards are addressed by the fixed indexes 0 to 4 in resetHand and displayResult, so this
        /// array needs at least five entries set in the inspector.
        /// </summary>
        public VideoPokerCardController[] m_cards;
        public VideoPokerPayTableAttributeButtonController[] payTableButtons;
        /// <summary>
        /// Filled by init from the highest hand (royal flush at 0) to the lowest (jacks or better
        /// at 8); a button's index is its row in this array.
        /// </summary>
        private VideoPokerPayTableAttributeData[] m_payTableData;
        /// <summary>
        /// Index of the row whose sample hand is shown, or -1 before any click. It changes only
        /// when displayResult runs, so while a reset flow plays it still holds the previous row.
        /// </summary>
        private int m_curIndex;
        private tk2dSprite[] m_sprites;


        void Awake() {
            // Must run before the loop below, which reads m_payTableData to set up each button.
            init();

            for (int i = 0; i < NUMBER_OF_BUTTONS; i++) {
                payTableButtons[i].init(i, m_payTableData[i]);                  
                // The button reports the index it was given here back to buttonClick.
                payTableButtons[i].registerToNotifyClick(buttonClick);
            }

            // Fade-in: alpha is forced to 0 and a tween brings it to 1, over 0.5 seconds for
            // sprites and 0.6 for TextMeshPro texts. GetComponentsInChildren also returns
            // components on this object itself.
            tk2dSprite[] spriteObjs = GetComponentsInChildren<tk2dSprite>();
            foreach (tk2dSprite s in spriteObjs)
            {
                s.color = new Color(s.color.r, s.color.g, s.color.b, 0f);
                Go.addTween(s.Fade(0.5f, 1f));
            }

            TMPro.TextMeshPro[] tareaObjs = GetComponentsInChildren<TMPro.TextMeshPro>();
            foreach (TMPro.TextMeshPro tarea in tareaObjs)
            {
                tarea.color = new Color(tarea.color.r, tarea.color.g, tarea.color.b, 0f);
                Go.addTween(tarea.Fade(0.6f, 1f));
            }
        }

        private void init()
        {
            // Each lookup below throws KeyNotFoundException if the theme's table lacks that
            // result, so all nine results must be present.
            Dictionary<ePokerResult, VideoPokerPayTableAttributeData> mapPayTable = VideoPokerPayTableData.getPayTableData(eVideoPokerThemes.JACKS_OR_BETTER);
            m_curIndex = -1;            
            m_payTableData = new VideoPokerPayTableAttributeData[NUMBER_OF_BUTTONS];
            m_payTableData[0] = mapPayTable[ePokerResult.POKER_RESULT_ROYALFLUSH];
            m_payTableData[1] = mapPayTable[ePokerResult.POKER_RESULT_STRAIGHTFLUSH];
            m_payTableData[2] = mapPayTable[ePokerResult.POKER_RESULT_FOUROFAKIND];
            m_payTableData[3] = mapPayTable[ePokerResult.POKER_RESULT_FULLHOUSE];
            m_payTableData[4] = mapPayTable[ePokerResult.POKER_RESULT_FLUSH];
            m_payTableData[5] = mapPayTable[ePokerResult.POKER_RESULT_STRAIGHT];
            m_payTableData[6] = mapPayTable[ePokerResult.POKER_RESULT_THREEOFAKIND];
            m_payTableData[7] = mapPayTable[ePokerResult.POKER_RESULT_TWOPAIR];
            m_payTableData[8] = mapPayTable[ePokerResult.POKER_RESULT_JACKORHIGHER];
        }

        /// <summary>
        /// Builds, without playing, a flow that turns all five cards to their backs together: every
        /// flip is inserted at time 0, and a NONE value makes flipCardNoAnimation show the back
        /// sprite. Only the first two flips ask for a sound. The caller must play the flow.
        /// </summary>
        private GoTweenFlow resetHand()
        {
            GoTweenFlow flow = new GoTweenFlow();

            GoTweenFlow flow1 = flow.insert(0, m_cards[0].flipCard(new VideoPokerCard(eCardsSuit.NONE, eCardValue.NONE)));
            GoTweenFlow flow2 = flow.insert(0, m_cards[1].flipCard(new VideoPokerCard(eCardsSuit.NONE, eCardValue.NONE)));
            GoTweenFlow flow3 = flow.insert(0, m_cards[2].flipCard(new VideoPokerCard(eCardsSuit.NONE, eCardValue.NONE), false));
            GoTweenFlow flow4 = flow.insert(0, m_cards[3].flipCard(new VideoPokerCard(eCardsSuit.NONE, eCardValue.NONE), false));
            GoTweenFlow flow5 = flow.insert(0, m_cards[4].flipCard(new VideoPokerCard(eCardsSuit.NONE, eCardValue.NONE), false));

            return flow;
        }

        /// <summary>
        /// Shows a sample hand for the row at index by flipping all five cards; each chain is
        /// played as soon as it is built, so the flips run together. Cards outside the winning
        /// combination get a completion handler that fades them to 0.4 alpha over 0.2 seconds. For
        /// example, for four of a kind the five of diamonds dims while the four aces stay opaque. A
        /// Result that matches no branch leaves the cards unchanged but still updates m_curIndex.
        /// </summary>
        private void displayResult(int index) {
            m_curIndex = index;

            if (m_payTableData[index].Result == ePokerResult.POKER_RESULT_FLUSH) {
                GoTweenChain chain;

                // Only cards 0 and 1 use the one-argument flipCard, which asks for the flip sound;
                // the other three pass false, so each reveal makes at most two sounds.
                chain = m_cards[0].flipCard(new VideoPokerCard(eCardsSuit.SPADES, eCardValue.ACE));
                chain.play();

                chain = m_cards[1].flipCard(new VideoPokerCard(eCardsSuit.SPADES, eCardValue.EIGHT));
                chain.play();

                chain = m_cards[2].flipCard(new VideoPokerCard(eCardsSuit.SPADES, eCardValue.THREE), false);
                chain.play();

                chain = m_cards[3].flipCard(new VideoPokerCard(eCardsSuit.SPADES, eCardValue.QUEEN), false);
                chain.play();

                chain = m_cards[4].flipCard(new VideoPokerCard(eCardsSuit.SPADES, eCardValue.JACK), false);
                chain.play();
            }
            else if (m_payTableData[index].Result == ePokerResult.POKER_RESULT_FOUROFAKIND) {
                GoTweenChain chain;

                chain = m_cards[0].flipCard(new VideoPokerCard(eCardsSuit.HEARTS, eCardValue.ACE));
                chain.play();

                chain = m_cards[1].flipCard(new VideoPokerCard(eCardsSuit.CLUBS, eCardValue.ACE));
                chain.play();

                chain = m_cards[2].flipCard(new VideoPokerCard(eCardsSuit.DIAMONDS, eCardValue.ACE), false);
                chain.play();

                chain = m_cards[3].flipCard(new VideoPokerCard(eCardsSuit.SPADES, eCardValue.ACE), false);
                chain.play();

                chain = m_cards[4].flipCard(new VideoPokerCard(eCardsSuit.DIAMONDS, eCardValue.FIVE), false);
                chain.setOnCompleteHandler((tween) =>
                {
                    // Runs only after the flip chain has completed, so the card dims once its new
                    // face is showing.
                    m_cards[4].Fade(0.2f, 0.4f);
                });
                chain.play();
            }
            else if (m_payTableData[index].Result == ePokerResult.POKER_RESULT_FULLHOUSE) {
                GoTweenChain chain;

                chain = m_cards[0].flipCard(new VideoPokerCard(eCardsSuit.HEARTS, eCardValue.KING));
                chain.play();

                chain = m_cards[1].flipCard(new VideoPokerCard(eCardsSuit.CLUBS, eCardValue.KING));
                chain.play();

                chain = m_cards[2].flipCard(new VideoPokerCard(eCardsSuit.DIAMONDS, eCardValue.KING), false);
                chain.play();

                chain = m_cards[3].flipCard(new VideoPokerCard(eCardsSuit.SPADES, eCardValue.ACE), false);
                chain.play();

                chain = m_cards[4].flipCard(new VideoPokerCard(eCardsSuit.HEARTS, eCardValue.ACE), false);
                chain.play();
            }
            else if (m_payTableData[index].Result == ePokerResult.POKER_RESULT_JACKORHIGHER) {
                GoTweenChain chain;

                chain = m_cards[0].flipCard(new VideoPokerCard(eCardsSuit.DIAMONDS, eCardValue.SEVEN));
                // For jacks or better only the pair of jacks on cards 1 and 3 stays bright; cards
                // 0, 2 and 4 dim.
                chain.setOnCompleteHandler((tween) =>
                {
                    m_cards[0].Fade(0.2f, 0.4f);
                });
                chain.play();

                chain = m_cards[1].flipCard(new VideoPokerCard(eCardsSuit.HEARTS, eCardValue.JACK));
                chain.play();

                chain = m_cards[2].flipCard(new VideoPokerCard(eCardsSuit.HEARTS, eCardValue.FIVE), false);
                chain.setOnCompleteHandler((tween) =>
                {
                    m_cards[2].Fade(0.2f, 0.4f);
                });
                chain.play();

                chain = m_cards[3].flipCard(new VideoPokerCard(eCardsSuit.SPADES, eCardValue.JACK), false);
                chain.play();

                chain = m_cards[4].flipCard(new VideoPokerCard(eCardsSuit.CLUBS, eCardValue.TEN), false);
                chain.setOnCompleteHandler((tween) =>
                {
                    m_cards[4].Fade(0.2f, 0.4f);
                });
                chain.play();
            }
            else if (m_payTableData[index].Result == ePokerResult.POKER_RESULT_ROYALFLUSH) {
                GoTweenChain chain;

                chain = m_cards[0].flipCard(new VideoPokerCard(eCardsSuit.DIAMONDS, eCardValue.TEN));
                chain.play();

                chain = m_cards[1].flipCard(new VideoPokerCard(eCardsSuit.DIAMONDS, eCardValue.JACK));
                chain.play();

                chain = m_cards[2].flipCard(new VideoPokerCard(eCardsSuit.DIAMONDS, eCardValue.QUEEN), false);
                chain.play();

                chain = m_cards[3].flipCard(new VideoPokerCard(eCardsSuit.DIAMONDS, eCardValue.KING), false);
                chain.play();

                chain = m_cards[4].flipCard(new VideoPokerCard(eCardsSuit.DIAMONDS, eCardValue.ACE), false);
                chain.play();
            }
            else if (m_payTableData[index].Result == ePokerResult.POKER_RESULT_STRAIGHT){
                GoTweenChain chain;

                chain = m_cards[0].flipCard(new VideoPokerCard(eCardsSuit.DIAMONDS, eCardValue.ACE));
                chain.play();

                chain = m_cards[1].flipCard(new VideoPokerCard(eCardsSuit.SPADES, eCardValue.TWO));
                chain.play();

                chain = m_cards[2].flipCard(new VideoPokerCard(eCardsSuit.CLUBS, eCardValue.THREE), false);
                chain.play();

                chain = m_cards[3].flipCard(new VideoPokerCard(eCardsSuit.HEARTS, eCardValue.FOUR), false);
                chain.play();

                chain = m_cards[4].flipCard(new VideoPokerCard(eCardsSuit.SPADES, eCardValue.FIVE), false);
                chain.play();
            }
            else if (m_payTableData[index].Result == ePokerResult.POKER_RESULT_STRAIGHTFLUSH)
            {
                GoTweenChain chain;

                chain = m_cards[0].flipCard(new VideoPokerCard(eCardsSuit.HEARTS, eCardValue.ACE));
                chain.play();

                chain = m_cards[1].flipCard(new VideoPokerCard(eCardsSuit.HEARTS, eCardValue.TWO));
                chain.play();

                chain = m_cards[2].flipCard(new VideoPokerCard(eCardsSuit.HEARTS, eCardValue.THREE), false);
                chain.play();

                chain = m_cards[3].flipCard(new VideoPokerCard(eCardsSuit.HEARTS, eCardValue.FOUR), false);
                chain.play();

                chain = m_cards[4].flipCard(new VideoPokerCard(eCardsSuit.HEARTS, eCardValue.FIVE), false);
                chain.play();
            }
            else if (m_payTableData[index].Result == ePokerResult.POKER_RESULT_THREEOFAKIND) {
                GoTweenChain chain;

                chain = m_cards[0].flipCard(new VideoPokerCard(eCardsSuit.HEARTS, eCardValue.KING));
                chain.play();

                chain = m_cards[1].flipCard(new VideoPokerCard(eCardsSuit.SPADES, eCardValue.KING));
                chain.play();

                chain = m_cards[2].flipCard(new VideoPokerCard(eCardsSuit.DIAMONDS, eCardValue.KING), false);
                chain.play();

                chain = m_cards[3].flipCard(new VideoPokerCard(eCardsSuit.HEARTS, eCardValue.FOUR), false);
                // Cards 3 and 4 are the unmatched side cards next to the three kings, so both dim.
                chain.setOnCompleteHandler((tween) =>
                {
                    m_cards[3].Fade(0.2f, 0.4f);
                });
                chain.play();

                chain = m_cards[4].flipCard(new VideoPokerCard(eCardsSuit.DIAMONDS, eCardValue.FIVE), false);
                chain.setOnCompleteHandler((tween) =>
                {
                    m_cards[4].Fade(0.2f, 0.4f);
                });
                chain.play();
            }
            else if (m_payTableData[index].Result == ePokerResult.POKER_RESULT_TWOPAIR) {
				 GoTweenChain chain;

                chain = m_cards[0].flipCard(new VideoPokerCard(eCardsSuit.HEARTS, eCardValue.KING));
                chain.play();

                chain = m_cards[1].flipCard(new VideoPokerCard(eCardsSuit.SPADES, eCardValue.KING));
                chain.play();

                chain = m_cards[2].flipCard(new VideoPokerCard(eCardsSuit.DIAMONDS, eCardValue.ACE), false);
                chain.play();

                chain = m_cards[3].flipCard(new VideoPokerCard(eCardsSuit.HEARTS, eCardValue.ACE), false);
                chain.play();

                chain = m_cards[4].flipCard(new VideoPokerCard(eCardsSuit.DIAMONDS, eCardValue.FIVE), false);
                chain.setOnCompleteHandler((tween) =>
                {
                    m_cards[4].Fade(0.2f, 0.4f);
                });
                chain.play();
            }
        }

        /// <summary>
        /// Handles a pay table button click with its row index. Clicking the row already shown does
        /// nothing. If another row is shown, its button is restored and the hand flips to backs;
        /// the new hand is flipped in only from the flow's completion handler. If no row is shown
        /// (m_curIndex -1), the hand appears at once. Example: click row 3 first and the full house
        /// appears directly; click row 8 next and button 3 resets, the cards turn over, and after
        /// that flow ends the jacks-or-better hand appears.
        /// </summary>
        private void buttonClick(int index) {
            if(m_curIndex == index)
                return;

            if (m_curIndex >= 0) {
                payTableButtons[m_curIndex].SetBackToOriginal();
                GoTweenFlow flow = resetHand();
                flow.setOnCompleteHandler((tween) => {
                    displayResult(index);
                });
                
                flow.play();
            }

            else
            {
                displayResult(index);
            }

        }
    }
}
