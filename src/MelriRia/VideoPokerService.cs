/*
 * Runs one video poker machine screen, either Jacks or Better or Deuces Wild depending on the
 * stage name. The draw button is a small state machine driven by buttonState: DEAL takes the bet
 * and deals five cards, DRAW replaces the unheld cards and scores the hand, and the result leads
 * either to TAKE_WIN, where the player may collect or play double-up, or to DEAL_CARDS_VISIBLE,
 * which sweeps the old hand away before the next deal. Card animations are GoKit tweens, and their
 * completion handlers carry the flow forward and re-enable buttons, so much of the state changes
 * inside callbacks. The screen also keeps the balance display, bet stepping, level-ups, the coin
 * store and analytics in step with the shared Player.
 */
using MelriRia.GUI;
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

namespace MelriRia
{
    public class VideoPokerService : AbstractStage
    {
        public static readonly string NO_MORE_COINS_TEXT = "LeaveMachineText";
        /// <summary>
        /// Every per-card array here (controllers, hold flags, home positions) is indexed 0..4 by
        /// this count.
        /// </summary>
        private const int NUM_OF_CARDS = 5;

        private eVideoPokerThemes theme;
        public string m_stageName;
        /// <summary>
        /// m_deck is dealt from in the base game; m_doubelUpDeck is separate, so double-up draws
        /// never touch the hand's deck.
        /// </summary>
        private IVideoPokerDeck m_deck;
        private IVideoPokerDeck m_doubelUpDeck;
        private VideoPokerHand m_hand;
        /// <summary>
        /// Hold flag per card slot. It is created only when the dealt hand is evaluated in onDeal's
        /// completion, so it is unset until the first deal finishes animating.
        /// </summary>
        private bool[] m_isChosen;

        public GameObject[] m_cards;
        /// <summary>
        /// Looked up once in Awake from m_cards, in the same slot order.
        /// </summary>
        private VideoPokerCardController[] m_cardControllers;
        private bool m_isHandVisible;

        public GameObject m_doubleUpButton;
        public GameObject drawButton;
        private tk2dUIItem drawButtonItem;
        private eStatesDrawButton buttonState;
        private TextMeshPro drawButtonText;
        private VideoPokerButtonController theDrawButtonController;
        private VideoPokerButtonController theDoubleUpButtonController;
        /// <summary>
        /// hasDoubleUpStarted blocks a second onDoubleUp until the current round's card reveal
        /// completes and clears it.
        /// </summary>
        private bool hasButtonActionStarted;
        private bool hasDoubleUpStarted;
        private Dictionary<ePokerResult, VideoPokerPayTableAttributeData> paytable;

        public GameObject m_userLog;
        private TextMeshPro m_userLogText;

        private VideoPokerCard m_doubleUpDealerCard;
        public GameObject m_payTableButon;
        public GameObject m_payTable;
        private Player player;

        private int m_currentBetIndex;
        /// <summary>
        /// Index into m_betsArray, not a bet amount. The shown bet is m_betsArray[m_betArray] *
        /// m_betFactor, e.g. entry 10 with factor 5 gives 50.
        /// </summary>
        private int m_betArray;
        public TextMeshPro m_betText;

        public GameObject m_betPlusButton;
        private VideoPokerButtonController m_plusButtonController;
        public GameObject m_betMinusButton;
        private VideoPokerButtonController m_minusButtonController;
        /// <summary>
        /// Bet steps unlocked for the player's level, reloaded in Start and after each level-up
        /// closes.
        /// </summary>
        private List<int> m_betsArray;
        private bool m_isPlusButtonDisabled;
        private bool m_isMinusButtonDisabled;
        /// <summary>
        /// Pending win that onTakeWin pays out. Double-up doubles it or sets it to 0.
        /// </summary>
        private int m_currentWinAmount;
        public GameObject m_winAmountLabel;
        public TextMeshPro m_winLabelText;
        public TextMeshPro m_winAmountText;

        public TextMeshPro m_balanceText;
        /// <summary>
        /// Displayed balance, which can lag behind player.getBalance() while a count-up tween runs.
        /// </summary>
        private long m_balance;
        private bool m_bIsDealingCards = true;
        public int m_betFactor;

        public tk2dUIProgressBar m_scoreProgressBar;
        public GameObject m_levelLabel;
        public GameObject m_scoreLabel;
        public GUILevelComponent m_guiLevelComponent;

        public GameObject m_moreCoinsButton;
        private VideoPokerButtonController m_moreCoinsButtonController;
        private DynamicNoMoreCoins dynamicNoMoreCoins;

        public GameObject m_homeButton;
        private tk2dUIItem m_homeButtonItem;
        private VideoPokerButtonController m_homeButtonController;
        public GameObject m_levelUpPopup;

        /// <summary>
        /// Setting this also rewrites the balance label, so the tween in setBalance updates the
        /// screen on every step.
        /// </summary>
        public long balance
        {
            get
            {
                return m_balance;
            }
            set
            {
                m_balance = value;
                m_balanceText.text = Tools.getNumericFormatString(value);
            }
        }

        /// <summary>
        /// Count-up tween that setBalance starts when the balance rises.
        /// </summary>
        private GoTween m_balanceTween;

        public GameObject m_winLayer;
        GameObject m_winLayerGameObject;
        private bool hasMoveOnStarted;

        public GameObject m_specialWinPrefab;
        public GameObject m_dealer;
        /// <summary>
        /// Each card's resting position, captured in Awake. resetHand slides cards back here after
        /// sending them to the dealer.
        /// </summary>
        private Vector3[] m_cardPositions;

        public AudioClip m_doubleUpWinSound;
        public AudioClip m_doubleUpLoseSound;
        public AudioClip m_cardSlideSound;

        private string machineSessionID; //keep machine id for analytics

        public GameObject m_debugMenu;
        public GameObject m_DebugRoyalFlushButton;
        /// <summary>
        /// Toggled by the debug button; when set, onDraw forces a royal flush if no card was held.
        /// </summary>
        private bool m_bDebgugRoyalFlush;

        public override void setPlayer(Player player)
        {
            this.player = player;
        }

        public override string getStageName()
        {
            return m_stageName;
        }

        /// <summary>
        /// Wires the screen before Start. Deck and theme come from m_stageName, every button is
        /// hooked to its handler, and card home positions are recorded. Handlers added here are
        /// removed in OnDestroy.
        /// </summary>
        void Awake()
        {
            // A stage name that matches neither constant leaves m_deck null and theme at its
            // default, and dealing would then fail.
            if (m_stageName == StageDefinitions.JacksOrBetterStage)
            {
                theme = eVideoPokerThemes.JACKS_OR_BETTER;
                m_deck = new JacksOrBetterDeck();
            }
            else if (m_stageName == StageDefinitions.DucesWildStage)
            {
                theme = eVideoPokerThemes.DUCES_WILD;
                m_deck = new DucesWildDeck();
            }

            // Double-up always uses a standard Jacks or Better deck, whatever the machine's theme.
            m_doubelUpDeck = new JacksOrBetterDeck();

            m_cardControllers = new VideoPokerCardController[NUM_OF_CARDS];
            //loop to set cards controller array
            for (int cardIndex = 0; cardIndex < NUM_OF_CARDS; cardIndex++)
            {
                m_cardControllers[cardIndex] = m_cards[cardIndex].GetComponent<VideoPokerCardController>();
                // Each card reports taps to onCardHold with its own slot index.
                m_cardControllers[cardIndex].registerToNotifyHold(onCardHold);
                m_cardControllers[cardIndex].setDoubleUp(false);
            }

            //set draw button
            drawButtonItem = drawButton.GetComponent<tk2dUIItem>();
            drawButtonItem.OnClick += onDrawPressed;
            drawButtonText = drawButton.GetComponentInChildren<TextMeshPro>();
            drawButtonText.text = "DealButtonText";

            // Pay table lookup for the theme; onWin reads a message and a bet multiplier from it
            // per result.
            paytable = VideoPokerPayTableData.getPayTableData(theme);
            m_userLogText = m_userLog.GetComponentInChildren<TextMeshPro>();
            m_userLogText.text = "Videopoker_Placebet";

            //set double up button
            m_doubleUpButton.SetActive(false);
            m_doubleUpButton.GetComponent<tk2dUIItem>().OnClick += onDoubleUp;

            //get the deawdButton controller for animation
            theDrawButtonController = drawButton.GetComponent<VideoPokerButtonController>();
            theDoubleUpButtonController = m_doubleUpButton.GetComponent<VideoPokerButtonController>();

            //get the plus and the minus controller for animation
            m_plusButtonController = m_betPlusButton.GetComponent<VideoPokerButtonController>();
            m_minusButtonController = m_betMinusButton.GetComponent<VideoPokerButtonController>();

            //win amount
            m_winAmountLabel.SetActive(false);
            m_winLabelText.text = string.Empty;
            m_winAmountText.text = string.Empty;

            m_guiLevelComponent = new GUILevelComponent(m_scoreProgressBar, m_levelLabel.GetComponent<ITextComponent>(), m_scoreLabel.GetComponent<ITextComponent>());

            m_payTableButon.GetComponent<tk2dUIItem>().OnClick += onPayTableClick;
            m_moreCoinsButton.GetComponent<tk2dUIItem>().OnClick += pressCoinStore;
            m_moreCoinsButtonController = m_moreCoinsButton.GetComponent<VideoPokerButtonController>();
            m_homeButtonItem = m_homeButton.GetComponent<tk2dUIItem>();
            m_homeButtonController = m_homeButton.GetComponent<VideoPokerButtonController>();
            m_homeButtonItem.OnClick += ExitStage;
            buttonState = eStatesDrawButton.DEAL;
            //init card positions
            m_cardPositions = new Vector3[NUM_OF_CARDS];
            // Copied as new vectors, so later card movement does not change the stored home
            // positions.
            for(int i = 0; i < NUM_OF_CARDS; i++)
            {
                m_cardPositions[i] = new Vector3(m_cards[i].transform.position.x, m_cards[i].transform.position.y, m_cards[i].transform.position.z);
            }
            m_bDebgugRoyalFlush = false;
            m_DebugRoyalFlushButton.GetComponent<tk2dUIItem>().OnClick += onDebugRoyalFlush;
            m_betPlusButton.GetComponent<tk2dUIItem>().OnClick += onPlusButtonClick;
            m_betMinusButton.GetComponent<tk2dUIItem>().OnClick += onMinusButtonClick;

            // A fresh session id is also made per deal in onDeal, so analytics events group by
            // hand.
            machineSessionID = Guid.NewGuid().ToString();
            AnalyticsManager.sharedManager().setSharedParameter(AnalyticEventKeys.VP_GAME_SESSION_ID_KEY, machineSessionID);

            SoundManager.sharedManager().LoadSpinSound(m_stageName);
            SoundManager.sharedManager().playSpinSound();
        }

        /// <summary>
        /// Runs after setPlayer has supplied the player, which every line here depends on.
        /// </summary>
        void Start()
        {
            m_betsArray = LevelComponent.getBetsUnlockedForLevel(player.getLevel());
            // The saved bet index must lie inside the unlocked bet list, or the indexing below
            // throws.
            m_betArray = this.player.getLastBetIndex();
            m_betText.text = Tools.getNumericFormatString(m_betsArray[m_betArray] * m_betFactor);
            checkBetState();

            balance = player.getBalance();
            m_guiLevelComponent.setLevel(player.getLevel());
            m_guiLevelComponent.setScore(player.getScore(), player.getLevel());
            dynamicNoMoreCoins = new DynamicNoMoreCoins();
            dynamicNoMoreCoins.pollServer(player);
            // Ends the lobby's stage transition, as a machine does once it has loaded.
            AdManager.instance.endTransition();

            AnalyticsManager.sharedManager().reportEventWithStandardParameters(AnalyticEventKeys.VIDEOPOKER_WW);
        }

        void onPayTableClick()
        {
            GameObject gO = MonoBehaviour.Instantiate(m_payTable);
        }

        /// <summary>
        /// Steps one bet level up and saves the choice on the player. At the top of the list, or
        /// while plus is disabled (e.g. during a hand), the click is ignored.
        /// </summary>
        void onPlusButtonClick()
        {
            if (m_betArray == m_betsArray.Count - 1 || m_isPlusButtonDisabled)
                return;

            m_betArray++;
            // Saved so Start restores this bet the next time the machine opens.
            player.setLastBetIndex(m_betArray);

            changeBetColor();
            m_betText.text = Tools.getNumericFormatString(m_betsArray[m_betArray] * m_betFactor);

            // Leaving the bottom step makes minus usable again. At the top step, plus is then
            // locked.
            if (m_minusButtonController.isDisabled())
            {
                disableMinusButton(false);
            }

            if (m_betArray == m_betsArray.Count - 1)
            {
                disablePlusButton(true);
            }
        }

        /// <summary>
        /// Mirror of onPlusButtonClick: steps down, saves, re-enables plus, and locks minus at
        /// index 0.
        /// </summary>
        void onMinusButtonClick()
        {
            if (m_betArray == 0 || m_isMinusButtonDisabled)
                return;

            m_betArray--;
            player.setLastBetIndex(m_betArray);
            changeBetColor();
            m_betText.text = Tools.getNumericFormatString(m_betsArray[m_betArray] * m_betFactor);

            if (m_plusButtonController.isDisabled())
            {
                disablePlusButton(false);
            }

            if(m_betArray == 0)
            {
                disableMinusButton(true);
            }
        }

        /// <summary>
        /// Red marks a bet larger than the current balance. Example: bet 50 with balance 30 is red,
        /// and onDeal would reject it.
        /// </summary>
        void changeBetColor()
        {
            if(m_betsArray[m_betArray] * m_betFactor > player.getBalance())
            {
                m_betText.color = Color.red;
            }
            else
            {
                m_betText.color = Color.white;
            }
        }

        //button gaming manipulation show/hide
        void disablePlusButton(bool toDisable)
        {
            m_isPlusButtonDisabled = toDisable;
            m_plusButtonController.setDisabled(toDisable);
        }

        void disableMinusButton(bool toDisable)
        {
            m_isMinusButtonDisabled = toDisable;
            m_minusButtonController.setDisabled(toDisable);
        }

        /// <summary>
        /// Toggles the hold flag for a tapped card. onDraw later keeps flagged cards and replaces
        /// the rest.
        /// </summary>
        void onCardHold(int index)
        {
            m_isChosen[index] = !m_isChosen[index];
        }

        void printHand()
        {
            for(int i = 0; i < NUM_OF_CARDS; i++)
            {
                string chosen = m_isChosen[i].ToString();
                Debug.Log("card " + i.ToString() + ": " + ((int)m_hand.Hand[i].Value).ToString() + " of: " + m_hand.Hand[i].Suit.ToString() + " is chosen " + chosen);
            }
        }

        /// <summary>
        /// Dispatches the single draw button on buttonState. Each handler sets the next state, so
        /// one press runs one step.
        /// </summary>
        void onDrawPressed()
        { 
            if(buttonState == eStatesDrawButton.DEAL)
                onDeal();
            else if(buttonState == eStatesDrawButton.DEAL_CARDS_VISIBLE)
            {
                // With the old hand still on the table, both buttons lock while resetHand clears
                // it, and only then does onDeal deal again.
                disableDrawButton(true);
                disableHomeButton(true);
                GoTweenFlow tween = resetHand();
                tween.setOnCompleteHandler(delegate (AbstractGoTween completedTween) { onDeal(); });
                tween.play();
            }
            else if(buttonState == eStatesDrawButton.TAKE_WIN)
            {
                onTakeWin();
            }
            else if(buttonState == eStatesDrawButton.DRAW)
            {
                onDraw();  
            }
        }

        /// <summary>
        /// Shows the paying result and moves to TAKE_WIN with double-up offered. The money is not
        /// added here; onTakeWin pays m_currentWinAmount.
        /// </summary>
        void onWin(ePokerResult result)
        {
            m_userLogText.text = paytable[result].Message;
            // Win = bet * pay-table multiplier. Example: bet 50 and multiplier 4 give 200.
            m_currentWinAmount = m_betsArray[m_betArray] * m_betFactor * paytable[result].BetMultiplayer;
            m_winAmountLabel.SetActive(true);

            m_winLabelText.text = "WinText";
            m_winAmountText.text = Tools.getNumericFormatString(m_currentWinAmount);

            drawButtonText.text = "Videopoker_Collect";

            reportSpinEvent();

            // Royal flush in both themes, and the theme's top hands (straight flush or four of a
            // kind in Jacks or Better, wild royal or four deuces in Deuces Wild), get the special
            // celebration layer; any other win gets the plain win layer with the amount.
            if (result == ePokerResult.POKER_RESULT_ROYALFLUSH
                || (theme == eVideoPokerThemes.JACKS_OR_BETTER
                && (result == ePokerResult.POKER_RESULT_STRAIGHTFLUSH || result == ePokerResult.POKER_RESULT_FOUROFAKIND))
                || (theme == eVideoPokerThemes.DUCES_WILD
                && (result == ePokerResult.POKER_RESULT_WILDROYALFLUSH || result == ePokerResult.POKER_RESULT_FOURDUCES)))
            {
                SoundManager.sharedManager().stopSpinSound(0.5f);
                m_winLayerGameObject = GameObject.Instantiate(m_specialWinPrefab);
                m_winLayerGameObject.transform.SetParent(this.transform);
                m_winLayerGameObject.transform.position = tk2dCamera.Instance.ScreenCamera.transform.position;
                VideoPokerSpecialWinXP winLayer = m_winLayerGameObject.GetComponent<VideoPokerSpecialWinXP>();
                winLayer.registerToOnClose(onCloseWinLayer);
                winLayer.shootWin(result);

                // Cards enter double-up mode so they can be tapped as picks if the player starts
                // double-up.
                m_doubleUpButton.SetActive(true);

                for (int index = 0; index < NUM_OF_CARDS; index++)
                {
                    m_cardControllers[index].setDoubleUp(true);
                }

                buttonState = eStatesDrawButton.TAKE_WIN;
            }
            else
            {
                SoundManager.sharedManager().stopSpinSound(0.5f);
                m_winLayerGameObject = GameObject.Instantiate(m_winLayer);
                m_winLayerGameObject.transform.SetParent(this.transform);
                m_winLayerGameObject.transform.position = tk2dCamera.Instance.ScreenCamera.transform.position;
                VideoPokerWinLayer winLayer = m_winLayerGameObject.GetComponent<VideoPokerWinLayer>();
                winLayer.setWin(m_currentWinAmount);
                winLayer.registerToOnClose(onCloseWinLayer);
                buttonState = eStatesDrawButton.TAKE_WIN;
                m_doubleUpButton.SetActive(true);
                for (int index = 0; index < NUM_OF_CARDS; index++)
                {
                    m_cardControllers[index].setDoubleUp(true);
                }
            }
        }

        /// <summary>
        /// Ends a losing hand. Cards fade but stay on screen, so the next press takes the
        /// DEAL_CARDS_VISIBLE path and clears them first.
        /// </summary>
        void onNoWin()
        {
            disableHomeButton(false);

            m_currentWinAmount = 0;
            foreach (var card in m_cardControllers)
            {
                card.Fade(0.4f, 0.4f);
            }

            drawButtonText.text = "DealButtonText";
            m_userLog.SetActive(true);
            m_userLogText.text = "Videopoker_Placebet";

            // Score was added at deal time, so a level-up can be due even without a win.
            if (LevelComponent.shouldLevelUp(player))
            {
                onLevelUp();
            }
            checkBetState();
            // m_isHandVisible is set but not read in the code shown here.
            m_isHandVisible = true;
            buttonState = eStatesDrawButton.DEAL_CARDS_VISIBLE;
            reportSpinEvent();
        }

        /// <summary>
        /// Charges the bet, then deals five cards from a freshly shuffled deck with a chained flip
        /// animation. Holding opens and the hand is evaluated only when the animation finishes.
        /// </summary>
        void onDeal()
        {
            m_doubleUpButton.SetActive(false);

            //this bet was made, cannot text any kind of bet change
            bool isValidBalance = updateBalance(-m_betsArray[m_betArray] * m_betFactor);
            // A rejected charge leaves the balance unchanged; the screen returns to DEAL with
            // buttons unlocked and the out-of-coins flow opens.
            if (!isValidBalance)
            {
                disableDrawButton(false);
                disableHomeButton(false);
                buttonState = eStatesDrawButton.DEAL;
                openNoMoreCoins();
                return;
            }


            // A new session id per hand, so the following result and spin events share it.
            machineSessionID = Guid.NewGuid().ToString();
            AnalyticsManager.sharedManager().setSharedParameter(AnalyticEventKeys.VP_GAME_SESSION_ID_KEY, machineSessionID);

            changeBetColor();
            // Score grows by the amount bet, so a player levels up by wagering, not by winning.
            player.addScore(m_betsArray[m_betArray] * m_betFactor);
            m_guiLevelComponent.setScore(player.getScore(), player.getLevel());

            disablePlusButton(true);
            disableMinusButton(true);

            drawButtonText.text = "Videopoker_Deal";
            m_winLabelText.text = string.Empty;
            m_winAmountText.text = string.Empty;
            m_winAmountLabel.SetActive(false);
            m_bIsDealingCards = false;


            m_deck.Shuffle();


            m_userLogText.text = "Videopoker_Hold";

            VideoPokerCard[] hand = new VideoPokerCard[NUM_OF_CARDS];

            GoTweenChain tween = new GoTweenChain();
            // Buttons lock when the chain starts, so no press can come in while cards are still
            // flipping.
            tween.setOnInitHandler(delegate (AbstractGoTween AbstractTween)
            {
                disableHomeButton(true);
                disableDrawButton(true);
            });

            // Runs after the last card flips. Holding is enabled and the dealt hand is scored to
            // pre-hold the cards that already form a paying combination.
            tween.setOnCompleteHandler(delegate (AbstractGoTween AbstractTween)
            {
                disableDrawButton(false);
                for (int i = 0; i < NUM_OF_CARDS; i++)
                {
                    m_cardControllers[i].setCanHold(true);
                }
              
                // The hand array is filled in the loop below before play, so it is complete by the
                // time this handler runs.
                m_hand = new VideoPokerHand(hand);

                ePokerResult result = m_hand.findPokerMatches();

                // In Deuces Wild, two pair and jacks-or-better do not pay, so those results
                // pre-hold nothing; otherwise WininngCards becomes the hold flags directly.
                if(theme != eVideoPokerThemes.DUCES_WILD || (result != ePokerResult.POKER_RESULT_TWOPAIR && result != ePokerResult.POKER_RESULT_JACKORHIGHER))
                {
                    m_isChosen = m_hand.WininngCards;
                    for (int i = 0; i < NUM_OF_CARDS; i++)
                    {
                        if (m_isChosen[i])
                        {
                            m_cardControllers[i].setHold(true);
                        }
                    }
                }
                else
                {
                    m_isChosen = new bool[NUM_OF_CARDS];
                }
                
                disableDrawButton(false);
            });

            // Each card's flip is appended, so the five flip one after another rather than
            // together.
            for(int i = 0; i < NUM_OF_CARDS; i++)
            {
                hand[i] = m_deck.Top();
                m_cardControllers[i].setDoubleUp(false);                                               //Need the flip back side
                GoTweenChain sigelTween = m_cardControllers[i].flipCard(hand[i]);
                tween.append(sigelTween);
            }

            tween.play();

            // Set at once although the cards are still flipping; the init handler has already
            // locked the draw button, which keeps a press from reaching onDraw early.
            buttonState = eStatesDrawButton.DRAW;
        }

        /// <summary>
        /// Pays the pending win, sweeps the cards off, and returns to DEAL. The state changes at
        /// once; the buttons unlock only when the sweep finishes.
        /// </summary>
        void onTakeWin()
        {
            //give coins if needed
            if (m_currentWinAmount > 0)
            {
                Tools.ShootCoinsAt(m_winLabelText.transform.position, m_balanceText.gameObject.transform.position, 1.3f, 10, this); 
            }

            disableDrawButton(true);

            // Home and draw buttons unlock and the win label clears only after every card has
            // reached the dealer.
            GoTweenFlow tween = resetHand();
            tween.setOnCompleteHandler(delegate (AbstractGoTween completedTween)
            {
                disableHomeButton(false);
                disableDrawButton(false);
                m_winLabelText.text = string.Empty;
                m_winAmountText.text = string.Empty;
                m_winAmountLabel.SetActive(false);
            });

            tween.play();

            // Adding a win of 0, e.g. after a lost double-up, passes the check and leaves the
            // balance as it is.
            bool isValidBalance = updateBalance(m_currentWinAmount);
            changeBetColor();

            drawButtonText.text = "DealButtonText";
            m_userLog.SetActive(true);
            m_userLogText.text = "Videopoker_Placebet";
            m_doubleUpButton.SetActive(false);
            buttonState = eStatesDrawButton.DEAL;
            checkBetState();
        }

        /// <summary>
        /// Replaces every unheld card from the deck, animates the new faces in, and hands the final
        /// hand to onCompleteFlipCards for scoring.
        /// </summary>
        void onDraw()
        {
            GoTweenFlow tween = new GoTweenFlow();
            bool cardsDrawn = false;
            for (int i = 0; i < m_hand.Hand.Length; i++)
            {
                // Unheld slots get a new card in the data at once and flip face down first; held
                // slots lose their hold highlight but keep their card.
                if (!m_isChosen[i])
                {
                    m_hand.Hand[i] = m_deck.Top();
                    tween.insert(0, m_cardControllers[i].flipCard(new VideoPokerCard(eCardsSuit.NONE, eCardValue.NONE)));
                }
                else
                {
                    m_cardControllers[i].setHold(false);
                    cardsDrawn = true;
                }

                // Holding closes for every slot once the draw begins.
                m_cardControllers[i].setCanHold(false);
            }

            tween.setOnInitHandler(delegate (AbstractGoTween AbstractTween)
                {
                    disableDrawButton(true);
                });

            // cardsDrawn becomes true when any slot is held, so this forced hand applies only when
            // all five cards were replaced.
            if(m_bDebgugRoyalFlush && !cardsDrawn)
            {
                m_hand.Hand[0] = new VideoPokerCard(eCardsSuit.HEARTS, eCardValue.TEN);
                m_hand.Hand[1] = new VideoPokerCard(eCardsSuit.HEARTS, eCardValue.JACK);
                m_hand.Hand[2] = new VideoPokerCard(eCardsSuit.HEARTS, eCardValue.QUEEN);
                m_hand.Hand[3] = new VideoPokerCard(eCardsSuit.HEARTS, eCardValue.KING);
                m_hand.Hand[4] = new VideoPokerCard(eCardsSuit.HEARTS, eCardValue.ACE);

            }

            // i1 counts only replaced cards, so their face-up flips are spaced 0.2 s apart in
            // order. Example: with slots 1 and 3 replaced, they start at 0.05 s and 0.25 s.
            int i1 = 0;
            int numOfChosenCards = 0;
            for (int i = 0; i < m_hand.Hand.Length; i++)
            {
                if (m_isChosen[i])
                {
                    numOfChosenCards++;
                    continue;
                }

                tween.insert(0.05f + 0.2f * i1, m_cardControllers[i].flipCard(m_hand.Hand[i]));
                i1++;
            }

            // With all five held nothing animates and the hand is scored right away; otherwise
            // scoring waits for the flow to finish.
            if(numOfChosenCards != NUM_OF_CARDS)
            {
                tween.setOnCompleteHandler(delegate (AbstractGoTween AbstractTween)
                {
                    onCompleteFlipCards(m_hand.Hand);
                });
                tween.play();
            }
            else
            {
                disableDrawButton(true);
                onCompleteFlipCards(m_hand.Hand);
            }

        }

        /// <summary>
        /// Scores the final hand, highlights paying cards and fades the rest, then after a
        /// one-second pause routes to onWin or onNoWin.
        /// </summary>
        void onCompleteFlipCards(VideoPokerCard[] hand)
        {
            m_hand = new VideoPokerHand(hand);

            ePokerResult result = m_hand.findPokerMatches();
            // Same Deuces Wild rule as at deal time: two pair and jacks-or-better count as no
            // paying cards.
            if (theme != eVideoPokerThemes.DUCES_WILD || (result != ePokerResult.POKER_RESULT_TWOPAIR && result != ePokerResult.POKER_RESULT_JACKORHIGHER))
            {
                m_isChosen = m_hand.WininngCards;
            }
            else
            {
                m_isChosen = new bool[NUM_OF_CARDS];
            }

            
            for (int i = 0; i < NUM_OF_CARDS; i++)
            {
                if (m_isChosen[i])
                {
                    m_cardControllers[i].setWin(true);
                }
                else
                {
                    m_cardControllers[i].Fade(0.4f, 0.4f);
                }
            }

            // The one-second delay leaves the highlighted hand visible before the win layer or the
            // next-deal state takes over.
            GoTweenChain animChain = new GoTweenChain();
            GoTweenChain delay = animChain.appendDelay(1);
            animChain.setOnCompleteHandler(delegate (AbstractGoTween chainTween)
            {
                disableDrawButton(false);
                reportPokerResultEvent(result);

                if (result == ePokerResult.POKER_RESULT_NONE
                    || (theme == eVideoPokerThemes.DUCES_WILD 
                    && (result == ePokerResult.POKER_RESULT_TWOPAIR 
                    || result == ePokerResult.POKER_RESULT_JACKORHIGHER))
                    )
                {                                                                           //No win at all in Draw Poker, or no win for two pair or jacks or higher in Duces Wild
                    changeBetColor();
                    onNoWin();
                }
                else
                {                
                    onWin(result);
                }
            });

            animChain.play();
        }

        void onCloseWinLayer()
        {
            if(LevelComponent.shouldLevelUp(player))
            {
                onLevelUp();
            }

            SoundManager.sharedManager().crossInSpinSound();

            // The state is left as it is: TAKE_WIN from onWin until the win is collected, which
            // the player may do while the layer shows.
            checkBetState();
        }

        /// <summary>
        /// Reloads the bet list for the new level. Bet buttons are re-checked only when no hand is
        /// pending, since during a hand they must stay locked.
        /// </summary>
        void onCloseLevelUp()
        {
            m_betsArray = LevelComponent.getBetsUnlockedForLevel(this.player.getLevel());
            if(buttonState == eStatesDrawButton.DEAL_CARDS_VISIBLE)
            {
                checkBetState();
            }
        }

        /// <summary>
        /// Called when the level-up popup pays its bonus. player.levelUp already ran in onLevelUp,
        /// so the bonus and level shown are those of the new level.
        /// </summary>
        void onCollectLevelUp(float duration)
        {
            changeBetColor();
            Tools.ShootCoinsAt(tk2dCamera.Instance.ScreenCamera.transform.position, m_balanceText.transform.position, duration, 15, this);
            updateBalance(LevelComponent.getLevelUpBonus(this.player.getLevel()));
            SoundManager.sharedManager().crossInSpinSound();
            m_guiLevelComponent.setLevel(player.getLevel());
        }

        /// <summary>
        /// Raises the player's level and opens the popup. The bonus is paid in onCollectLevelUp and
        /// the bet list refreshes in onCloseLevelUp.
        /// </summary>
        void onLevelUp()
        {
            SoundManager.sharedManager().stopSpinSound(0.5f);
            // Level-up runs first, so getLevel below already returns the new level for the score
            // bar and bonus.
            this.player.levelUp();
            m_guiLevelComponent.setScore(this.player.getScore(), this.player.getLevel());

            VideoPokerLevelUpController popup = (Instantiate(m_levelUpPopup) as GameObject).GetComponent<VideoPokerLevelUpController>();
            popup.Construct(this.player.getLevel(), LevelComponent.getLevelUpBonus(this.player.getLevel()), new AbstarctLevelUpScreen.OnClose(onCloseLevelUp));
            popup.registerGiveBonus(onCollectLevelUp);
            AnalyticsManager.sharedManager().reportEventWithStandardParameters(AnalyticEventKeys.LEVEL_UP);
        }

        /// <summary>
        /// Sets both bet buttons from the index's place in the list. A single-entry list locks
        /// both; index 0 locks only minus; the last index locks only plus.
        /// </summary>
        void checkBetState()
        {
            if(m_betsArray.Count == 1)
            {
                disablePlusButton(true);
                disableMinusButton(true);
            }
            else if(m_betArray == 0)
            {
                disablePlusButton(false);
                disableMinusButton(true);
            }
            else if(m_betArray == m_betsArray.Count - 1)
            {
                disablePlusButton(true);
                disableMinusButton(false);
            }
            else
            {
                disablePlusButton(false);
                disableMinusButton(false);
            }
            changeBetColor();
        }

        /// <summary>
        /// Builds, without playing, a flow that slides each card to the dealer position, staggered
        /// 0.17 s per slot. Callers attach completion handlers and play it.
        /// </summary>
        GoTweenFlow resetHand()
        {
            for (int i = 0; i < NUM_OF_CARDS; i++)
                m_cardControllers[i].cancelAlpha();
            
            //close the card
            GoTweenFlow animChain = new GoTweenFlow();

            for (int i = 0; i < NUM_OF_CARDS; i++)
            {
                m_cardControllers[i].setWin(false);
                m_cardControllers[i].setHold(false);
                m_cardControllers[i].setGlow(false);
                m_cardControllers[i].setLose(false);
                m_cardControllers[i].cancelAlpha();
                // Moves to the dealer over 0.4 s in world space; the final argument false means an
                // absolute target, not relative.
                GoTween t1 = m_cards[i].transform.positionTo(0.4f, m_dealer.transform.position, false);
                t1.setOnInitHandler(delegate (AbstractGoTween Tween)
                {
                    if (m_cardSlideSound != null)
                        SoundManager.sharedManager().playEffectAndDestroy(m_cardSlideSound);
                });
                // The slot is stored on the tween because C# shares one for-loop variable across
                // iterations, so capturing i would give 5 in every handler.
                t1.id = i;
                t1.setOnCompleteHandler(delegate (AbstractGoTween moveTween)
                {

                    int index = moveTween.id;

                    // After reaching the dealer, the card jumps to x = -2 * dealer.x on the
                    // dealer's height and depth, then flies back to its home position from there.
                    m_cards[index].transform.position = new Vector3(-2 * m_dealer.transform.position.x, m_dealer.transform.position.y, m_dealer.transform.position.z);

                    m_cardControllers[index].flipCardNoAnimation(new VideoPokerCard(eCardsSuit.NONE, eCardValue.NONE));

                    m_cards[index].transform.rotation = Quaternion.Euler(new Vector3(0, 0, 180));

                    // The return slide and rotation are started directly through Go, not added to
                    // the flow, so they are not part of the returned flow and may still run when
                    // its completion handler fires.
                    GoTween flip = m_cards[index].transform.positionTo(0.4f, m_cardPositions[index], false);
                    flip.setOnInitHandler(delegate (AbstractGoTween Tween)
                    {
                        if (m_cardSlideSound != null)
                            SoundManager.sharedManager().playEffectAndDestroy(m_cardSlideSound);
                    });
                    GoTween rotateback = m_cards[index].transform.rotationTo(0.4f, Quaternion.Euler(new Vector3(0, 0, 0)), false);

                    Go.addTween(flip);
                    Go.addTween(rotateback);
                });

                animChain.insert(0.17f * i, t1);
            }

            return animChain;
        }

        /// <summary>
        /// Starts one double-up round: slot 0 shows the dealer's card face up and slots 1 to 4 turn
        /// face down for the player to pick. Repeated taps are ignored until the round ends.
        /// </summary>
        void onDoubleUp()
        {
            if (!hasDoubleUpStarted)
            {
                theDoubleUpButtonController.setDisabled(true);
                hasButtonActionStarted = true;
                hasDoubleUpStarted = true;
                // Only slots 1 to 4 can be picked; slot 0 holds the dealer's card.
                for (int i = 1; i < NUM_OF_CARDS; i++)
                {
                    m_cardControllers[i].registerToNotifyDoubleUp(onCardDoubleUp);
                }

                //close cards
                for (int i = 0; i < NUM_OF_CARDS; i++)
                {
                    m_cardControllers[i].setWin(false);
                    m_cardControllers[i].setHold(false);
                    m_cardControllers[i].setGlow(false);
                    m_cardControllers[i].setLose(false);
                }

                m_doubelUpDeck.Shuffle();          

                m_userLogText.text = "Videopoker_Collectordoubleup";
                // A fresh shuffle each round; the dealer card, the player's pick and the cards
                // shown afterwards all come from this one deck.
                m_doubleUpDealerCard = m_doubelUpDeck.Top();


                m_cardControllers[0].flipCard(m_doubleUpDealerCard).play();
                disableDrawButton(true);
                theDrawButtonController.setDisabled(true);
                for (int i = 1; i < NUM_OF_CARDS; i++)
                {
                    m_cardControllers[i].setDoubleUp(true);
                    m_cardControllers[i].flipCard(new VideoPokerCard(eCardsSuit.NONE, eCardValue.NONE)).play();
                }
            }
        }

        /// <summary>
        /// Handles the player's pick in double-up. It reveals a card, compares it with the dealer's
        /// and doubles or clears the pending win, then turns the other face-down slots over.
        /// </summary>
        void onCardDoubleUp(int index)
        {
            // Slot 0 is the dealer's card, so taps on it do nothing. Unregistering all picks first
            // keeps a second tap from starting another reveal.
            if (index > 0)
            {
                for (int i = 1; i < NUM_OF_CARDS; i++)
                {
                    m_cardControllers[i].unregisterToNotifyDoubleUp(onCardDoubleUp);
                }
                
                //Flip card
                VideoPokerCard userCard = m_doubelUpDeck.Top();

                GoTweenChain turnCard = m_cardControllers[index].flipCard(userCard);
                // Ace ranks as 14, above the king, and other cards use their enum value. Example:
                // dealer ace gives 14, so only another ace wins.
                int userValue = userCard.Value == eCardValue.ACE ? 14 : (int)userCard.Value;
                int dealerValue = m_doubleUpDealerCard.Value == eCardValue.ACE ? 14 : (int)m_doubleUpDealerCard.Value;


                turnCard.setOnCompleteHandler(delegate (AbstractGoTween Tween)
                {
                    // Ties go to the player: an equal rank doubles the win.
                    if (userValue >= dealerValue)
                    {
                        //win
                        reportDoubleUpEvent(m_currentWinAmount * 2);
                        m_cardControllers[index].setWin(true);
                        m_cardControllers[index].setGlow(true);

                        // Example: a pending 200 becomes 400; onTakeWin pays it, or another
                        // double-up risks it.
                        m_currentWinAmount *= 2;

                        if (m_doubleUpWinSound != null)
                            SoundManager.sharedManager().playEffectAndDestroy(m_doubleUpWinSound);
                    }
                    else
                    {
                        reportDoubleUpEvent(0);
                        //lose
                        m_cardControllers[index].setLose(true);
                        m_cardControllers[0].setGlow(true);
                        m_doubleUpButton.SetActive(false);
                        drawButtonText.text = "DealButtonText";

                        m_currentWinAmount = 0;

                        if (m_doubleUpLoseSound != null)
                            SoundManager.sharedManager().playEffectAndDestroy(m_doubleUpLoseSound);
                        disableHomeButton(false);
                    }


                    //turn back the rest of cards
                    bool bIsEdgeAchieved = m_currentWinAmount != 0 && true;
                    // After a win bIsEdgeAchieved starts true and one batch is drawn. After a
                    // loss, batches of three are redrawn until one holds a card ranked at least as
                    // high as the dealer's, so the revealed cards include such a card.
                    Stack<VideoPokerCard> flipBackDeck = new Stack<VideoPokerCard>();
                    do
                    {
                        flipBackDeck.Clear();
                        // NUM_OF_CARDS - 2 gives three cards, one for each picking slot the player
                        // did not choose.
                        for (int i = 0; i < NUM_OF_CARDS - 2; i++)
                        {
                            VideoPokerCard card = m_doubelUpDeck.Top();
                            int cardInt = card.Value == eCardValue.ACE ? 14 : (int)card.Value;
                            if (dealerValue <= cardInt)
                            {
                                bIsEdgeAchieved = true;
                            }

                            flipBackDeck.Push(card);
                        }
                    } while (!bIsEdgeAchieved);

                    // Cards pop in reverse of the push order, and each shown card fades after
                    // turning.
                    for (int i = 1; i < NUM_OF_CARDS; i++)
                    {
                        if (i != index)
                        {
                            GoTweenChain flipBack = m_cardControllers[i].flipCard(flipBackDeck.Pop());
                            // The slot is carried on the tween id because the for-loop variable is
                            // shared by every closure made in the loop.
                            flipBack.id = i;
                            flipBack.setOnCompleteHandler(delegate (AbstractGoTween tween)
                            {
                                m_cardControllers[tween.id].Fade(0.4f, 0.4f);
                            });
                            flipBack.play();
                        }
                    }

                    m_winAmountText.text = Tools.getNumericFormatString(m_currentWinAmount);
                    m_winAmountLabel.SetActive(true);
                    m_winLabelText.text = "WinText";
                    disableDrawButton(false);
                    theDoubleUpButtonController.setDisabled(false);
                    hasButtonActionStarted = false;
                    hasDoubleUpStarted = false;
                });
                turnCard.play();
                
            }
        }

        //Adds to balance -ve and +ve values and returns TRUE if balance after action is valid or FALSE if balance after will be < 0 
        bool updateBalance(long balanceChange)
        {
            // Example: balance 30 with a charge of -50 returns false and changes nothing; balance
            // 50 with -50 is allowed and reaches 0. Any positive change is always applied.
            long currentBalance = player.getBalance();

            if (balanceChange < 0 && currentBalance < Mathf.Abs(balanceChange))
            {
                return false;
            }

            player.addBalance(balanceChange);
            // The display counts up over 1.5 s when the balance rises and jumps down at once when
            // it falls.
            setBalance(player.getBalance(), 1.5f);
            changeBetColor();
            return true;
        }

        /// <summary>
        /// Updates the displayed balance. Decreases apply at once; increases tween the value up so
        /// the label counts.
        /// </summary>
        public void setBalance(long balance, float duration)
        {
            Go.killAllTweensWithTarget(this); // kill previous tween on balance
            // The earlier tween is killed first, so an interrupted count-up does not overwrite
            // this value later.
            if (balance <= m_balance)
            { // balance has decreased, no need for animation
                this.balance = balance;
                return;
            }

            // set up new tween on balance value
            GoTweenConfig config = new GoTweenConfig();
            // Tweens the property named by Player.JSON_BALANCE on this object toward the target
            // with a quad-out ease.
            LongTweenProperty customProp = new LongTweenProperty(Player.JSON_BALANCE, balance);
            config.addTweenProperty(customProp);
            config.setEaseType(GoEaseType.QuadOut);
            // The completion handler sets the exact target, so the label ends on the precise value
            // whatever the eased steps were.
            m_balanceTween =  new GoTween(this, duration, config, delegate (AbstractGoTween tween)
            {
                this.balance = balance;
            });
            Go.addTween(m_balanceTween);
        }

        /// <summary>
        /// Asks the store manager for a store screen and logs entry into it. If one is given,
        /// purchases credit coins and premium coins to the player and report the sale. A null
        /// screen is returned as is.
        /// </summary>
        ICoinStoreScreen tryOpenCoinStore(StoreCurrencyType storeCurrencyType = StoreCurrencyType.COINS)
        {
            ICoinStoreScreen coinStore = CoinStoreManager.instance.getCoinStore(m_stageName, gameObject, storeCurrencyType);

            Dictionary<string, string> coinStoreDimensions = new Dictionary<string, string>()
            {
                { "entry_point", "EntryPoints_VideoPoker" }
            };

            AnalyticsManager.sharedManager().reportEventWithStandardParameters(AnalyticEventKeys.SCENE_COIN_STORE_ENTERED, coinStoreDimensions);
            if (coinStore != null)
            {
                coinStore.onStorePurchase = delegate (CoinPackData pack, string reciept) {
                    // Coins fly from one unit in front of the bought item to the balance label, on
                    // the same depth as their start.
                    Vector3 shootFromPosition = coinStore.PurchasedItemPosition - new Vector3(0, 0, 1);
                    Vector3 shootToPosition = new Vector3(m_balanceText.transform.position.x, m_balanceText.transform.position.y, shootFromPosition.z);
                    Tools.ShootCoinsAt(shootFromPosition, shootToPosition, 1, 7, this);
                    bool isValidBalance = updateBalance(pack.totalCoins);
                    player.addPremiumBalance(pack.premiumCoins);
                    CoinStoreManager.ReportPurchase(player, pack, reciept, coinStore.type.ToString(),"placementtype_VideoPoker", CoinStoreManager.instance.coinStoreSaleId);
                };
                coinStore.onCoinStoreClosed += delegate () { };
            }
            return coinStore;
        }

        void pressCoinStore()
        {
            tryOpenCoinStore();
        }

        /// <summary>
        /// Opens the out-of-coins flow after a bet could not be paid. It shows an interstitial and
        /// a promotion, then the first available of: the dynamic offer screen, the coin store, or a
        /// plain alert.
        /// </summary>
        void openNoMoreCoins()
        {
            AdManager.instance.ShowInterstitial("VidePoker", true);
            AdManager.instance.showPromotion("VidePoker");
            // The dynamic screen opens at once with its coin packs; its texture loads afterward,
            // and the screen closes if loading fails.
            if (dynamicNoMoreCoins.isReadyToDisplay)
            {
                DynamicNoMoreCoinsScreen noMoreCoinsScreen = DynamicNoMoreCoinsScreen.Create(dynamicNoMoreCoins.getCoinPacks(), transform, m_stageName);
                dynamicNoMoreCoins.loadDynamicNoMoreCoinsTexture((texture, saleId) => noMoreCoinsScreen.Construct(texture, saleId), () => noMoreCoinsScreen.Close());
                noMoreCoinsScreen.onOpenCoinStore = delegate() { ICoinStoreScreen coinStoreScreen = tryOpenCoinStore(); };
                noMoreCoinsScreen.onPurchase = (pack, reciept, saleId) => {
                    SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound(SoundDefinitions.BUY_COINS, m_stageName));
                    updateBalance(pack.totalCoins);
                    player.addPremiumBalance(pack.premiumCoins);
                    CoinStoreManager.ReportPurchase(player, pack, reciept, CoinStoreManager.DYNAMIC_NO_MORE_COINS_SOURCE, "VidePoker", saleId);
                };
            }
            else if (CoinStoreManager.instance.canStoreBeDsiplayed)
            {
                ICoinStoreScreen coinStore = tryOpenCoinStore();
            }
            else
            {
                Dialog dialog = DialogManager.sharedManager().displayAlert(DialogManager.PURCHASE_ALERT, NO_MORE_COINS_TEXT, "Videopoker_Shop", m_stageName);
            }
        }

        /// <summary>
        /// Leaves the machine. With a stage loader it returns to the previous stage when that stage
        /// is a lobby, otherwise to FIRST_STAGE; without a loader it replaces the stage with
        /// FIRST_STAGE.
        /// </summary>
        void ExitStage()
        {
            SoundManager.sharedManager().StopSecondryBackgroundMusic();

            AdManager.instance.showPromotion(AdManager.EXIT_MACHINE_PLACEMENT);

            SoundManager.sharedManager().stopSpinSound();
            if (GameConfig.data.HAS_STAGE_LOADER)
            {
                string stageName = AppEnvironment.instance.PreviousStageName;
                if (GameConfig.data.getStageConfiguration(stageName).assetBundleType != AssetBundleType.Lobby)
                {
                    stageName = GameConfig.data.FIRST_STAGE;
                }

                LoadingManager.instance.LoadStage(GameConfig.data.FIRST_STAGE, stageName, StageOpenTriggerType.OpenedFromAnotherStage);
            }
            else
            {
                AppEnvironment.instance.ReplaceStage(GameConfig.data.FIRST_STAGE, StageOpenTriggerType.OpenedFromAnotherStage);
            }
        }

        /// <summary>
        /// Disabling the tk2dUIItem stops clicks from arriving; the controller only changes the
        /// button's look.
        /// </summary>
        void disableDrawButton(bool toDisable)
        {
            drawButtonItem.enabled = !toDisable;
            theDrawButtonController.setDisabled(toDisable);
        }

        void disableHomeButton(bool toDisable)
        {
            m_homeButtonItem.enabled = !toDisable;
            m_homeButtonController.setDisabled(toDisable);
        }

        void onDebugRoyalFlush()
        {
            m_bDebgugRoyalFlush = !m_bDebgugRoyalFlush;
        }

        /// <summary>
        /// Removes every click handler added in Awake, so the buttons keep no references to this
        /// destroyed screen.
        /// </summary>
        void OnDestroy()
        {
            drawButtonItem.OnClick -= onDrawPressed;
            m_doubleUpButton.GetComponent<tk2dUIItem>().OnClick -= onDoubleUp;

            m_payTableButon.GetComponent<tk2dUIItem>().OnClick -= onPayTableClick;
            m_moreCoinsButton.GetComponent<tk2dUIItem>().OnClick -= pressCoinStore;
            m_homeButtonItem.OnClick -= ExitStage;

            m_DebugRoyalFlushButton.GetComponent<tk2dUIItem>().OnClick -= onDebugRoyalFlush;
            m_betPlusButton.GetComponent<tk2dUIItem>().OnClick -= onPlusButtonClick;
            m_betMinusButton.GetComponent<tk2dUIItem>().OnClick -= onMinusButtonClick;
        }

        /// <summary>
        /// Reports a finished hand with the current bet and pending win. onNoWin zeroes the win
        /// first, so a losing hand reports 0.
        /// </summary>
        private void reportSpinEvent()
        {
            int currentBet = m_betsArray[m_betArray] * m_betFactor;
            AnalyticsManager.sharedManager().ReportSpin(m_currentWinAmount,1, currentBet, 
                AnalyticEventKeys.VP_GAME_CATEGORY,
                AnalyticEventKeys.VP_ENTRY_POINT, 
                AnalyticEventKeys.PLACEMENT_TYPE_GAME);
        }

        private void reportPokerResultEvent(ePokerResult result)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();

            parameters[AnalyticEventKeys.VP_POKER_RESULT] = result.ToString();
            AnalyticsManager.sharedManager().reportEventWithStandardParameters(AnalyticEventKeys.VP_POKER_RESULT_EVENT, parameters);
        }

        /// <summary>
        /// Input is m_currentWinAmount before the round changes it, since the caller reports before
        /// doubling or clearing; output is the new amount or 0.
        /// </summary>
        private void reportDoubleUpEvent(long doubleUpWin)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters [AnalyticEventKeys.VP_DOUBLEUP_INPUNT_KEY] = m_currentWinAmount.ToString();
            parameters [AnalyticEventKeys.VP_DOUBLEUP_OUTPUNT_KEY] = doubleUpWin.ToString();

            AnalyticsManager.sharedManager().reportEventWithStandardParameters(AnalyticEventKeys.VP_DOUBLEUP_RESULT_EVENT, parameters);
        }
    }
}
