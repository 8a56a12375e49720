/*
 * Video Poker tables are driven through their own buttons after a tap in the lobby, with Random
 * seeded before each deal so that the hands can be repeated. The helpers chain in a fixed order:
 * OpenTable, then Deal, then Draw, and each waits long enough for the card animations to finish.
 * Player reads the open table's private player field, so a test can set balance, XP or level
 * directly. Card and Held read the five card slots back as sprite names and hold flags. The theory
 * and the last test call the hand ranking and the pay tables directly, with no scene.
 */
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
    /// <summary>
    /// The Video Poker tables, opened from the Video Poker lobby and played through their own
    /// buttons; Random is seeded just before the tap that shuffles the deck.
    /// </summary>
    public class VideoPokerTests : GameTest
    {
        public VideoPokerTests() : base("VideoPoker")
        {
        }

        /// <summary>
        /// Waits for the lobby, taps the object named after the table, then checks that the stage
        /// name matches that same name.
        /// </summary>
        private static void OpenTable(string table)
        {
            Launch.Wait(1f);
            Assert.True(Launch.Tap(table));
            Launch.Wait(1f);
            Assert.Equal(table, AppEnvironment.instance.getStageName());
        }

        /// <summary>
        /// Seeding just before the tap makes the shuffle repeatable; the same DrawButton either
        /// deals or draws, depending on the table's state.
        /// </summary>
        private static void Deal(int seed)
        {
            Random.InitState(seed);
            Assert.True(Launch.Tap("DrawButton"));
            Launch.Wait(1.5f);
        }

        /// <summary>
        /// The 2.5 s wait is longer than a deal's, so the replaced cards and the result text are
        /// settled before they are read.
        /// </summary>
        private static void Draw()
        {
            Assert.True(Launch.Tap("DrawButton"));
            Launch.Wait(2.5f);
        }

        /// <summary>
        /// FindObjectOfType returns null when no table is open, and GetValue on an instance field
        /// with a null target throws, so call this only while a table is shown.
        /// </summary>
        private static Player Player()
        {
            VideoPokerService table = Object.FindObjectOfType<VideoPokerService>();
            return (Player)typeof(VideoPokerService).GetField("player", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(table);
        }

        /// <summary>
        /// Slots run from 0 to 4; the names read as value_suit, and a wild deuce carries a suffix,
        /// such as "2_spadeswild_suffix".
        /// </summary>
        private static string Card(int slot)
        {
            return GameObject.Find("Card" + slot).GetComponent<tk2dSprite>().CurrentSprite.name;
        }

        /// <summary>
        /// Gives one character per slot, "1" where the card's Hold child is active; for example,
        /// "10110" means slots 0, 2 and 3 are held.
        /// </summary>
        private static string Held()
        {
            string held = "";
            for (int slot = 0; slot < 5; slot++)
            {
                held += GameObject.Find("Card" + slot).transform.Find("Hold").gameObject.activeSelf ? "1" : "0";
            }
            return held;
        }

        [Fact]
        public void TheLobbyCollectButtonPaysTheHourlyBonusAndCountsDownToTheNext()
        {
            Launch.Wait(1f);
            Assert.True(Launch.Tap("DailyBonusCollectButton"));
            Launch.Wait(3f);
            Assert.NotNull(GameObject.Find("DucesWild"));

            // The collect pays 1,000 (50,000 to 51,000), disables its button and starts a
            // countdown that opens just under three hours.
            Assert.True(Launch.Tap("CollectButton"));
            Launch.Wait(3f);
            Assert.Equal("51,000", Text("BalanceText"));
            Assert.StartsWith("02:59:", Text("CollectTime"));
            Assert.False(GameObject.Find("CollectButton").GetComponent<tk2dUIItem>().enabled);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void DeucesWildOpensFromTheLobbyHoldsItsWildThreeOfAKindAndLeaves()
        {
            OpenTable("DucesWild");
            // Seed 1 deals two kings, a wild deuce and two odd cards, and the table holds the
            // kings and the deuce by itself.
            Deal(1);

            Assert.Equal(new[] { "king_hearts", "6_hearts", "king_diamonds", "2_spadeswild_suffix", "9_clubs" }, new[] { Card(0), Card(1), Card(2), Card(3), Card(4) });
            Assert.Equal("10110", Held());
            Draw();
            Assert.Equal("3 OF A KIND", Text("UserLogText"));
            // A three of a kind pays 1x on the deuces table, so the bet of 1 wins 1.
            Assert.Equal("1", Text("WinAmountText"));

            // The first tap collects the win, so the home button is pressed with no hand in play.
            Assert.True(Launch.Tap("DrawButton"));
            Launch.Wait(2f);
            Assert.True(Launch.Tap("HomeButton"));
            Launch.Wait(1f);
            Assert.Equal("VideoPokerLobby", AppEnvironment.instance.getStageName());
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void PlusAndMinusStepThroughTheBetsOfTheLevelAndABetOverTheBalanceTurnsRed()
        {
            OpenTable("JacksOrBetter");
            // 200 XP is the amount that reaches level 2 (compare the level-up test below). The
            // balance is then set to exactly 3: with 50,000, the change is -49,997.
            Player().addScore(200);
            Player().levelUp();
            Player().addBalance(3 - Player().getBalance());
            // Leaving and reopening comes before the bet checks, which expect the level-2 bet
            // steps at a balance of 3.
            Launch.Tap("HomeButton");
            Launch.Wait(1f);
            OpenTable("JacksOrBetter");

            // Minus stops at the lowest bet, 1, and plus stops at 5; 5 is over the balance of 3,
            // so it turns red, and it turns white again once the bet is back at 1.
            Assert.True(Launch.Tap("BetMinusButton"));
            Assert.Equal("1", Text("BetText"));
            Assert.True(Launch.Tap("BetPlusButton"));
            Assert.Equal("5", Text("BetText"));
            Assert.Equal(Color.red, GameObject.Find("BetText").GetComponent<TMPro.TextMeshPro>().color);
            Assert.True(Launch.Tap("BetPlusButton"));
            Assert.Equal("5", Text("BetText"));
            Assert.True(Launch.Tap("BetMinusButton"));
            Assert.Equal("1", Text("BetText"));
            Assert.Equal(Color.white, GameObject.Find("BetText").GetComponent<TMPro.TextMeshPro>().color);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void DealingChargesTheStakeAddsXpFlipsFiveCardsAndHoldsTheWinningOnes()
        {
            OpenTable("JacksOrBetter");
            // The tap is made by hand so the stake and XP can be read 0.1 s into the deal: 50,000
            // - 1 gives 49,999, and the score becomes 1.
            Random.InitState(174);
            Assert.True(Launch.Tap("DrawButton"));
            Launch.Wait(0.1f);
            Assert.Equal("49,999", Text("BalanceText"));
            Assert.Equal(1, Player().getScore());
            Launch.Wait(1.5f);

            // Seed 174 deals three sevens; the table holds them ("11100") and shows the raw hold
            // key in the log.
            Assert.Equal(new[] { "7_clubs", "7_spades", "7_diamonds", "jack_clubs", "ace_spades" }, new[] { Card(0), Card(1), Card(2), Card(3), Card(4) });
            Assert.Equal("11100", Held());
            Assert.Equal("Videopoker_Hold", Text("UserLogText"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TappingACardHoldsItForTheDrawAndTappingAgainReleasesIt()
        {
            OpenTable("JacksOrBetter");
            // Seed 3 deals a hand with nothing held, so every hold flag comes from the taps below.
            Deal(3);
            Assert.Equal("00000", Held());

            Assert.True(Launch.Tap("Card1"));
            Assert.True(Launch.Tap("Card4"));
            Assert.Equal("01001", Held());
            // A second tap on the same card releases it, so slot 4 is replaced on the draw and
            // slot 1's jack stays.
            Assert.True(Launch.Tap("Card4"));
            Assert.Equal("01000", Held());
            Draw();

            Assert.Equal("jack_clubs", Card(1));
            Assert.NotEqual("3_clubs", Card(4));
            Assert.Equal("JACKS OR BETTER", Text("UserLogText"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void DrawingPaysTheHandFromThePayTableAndShowsTheWinLayer()
        {
            OpenTable("JacksOrBetter");
            Deal(174);
            // Seed 174 keeps its three sevens, which pay 3x at a bet of 1; the win is not in the
            // balance until it is collected, and the button now reads collect.
            Draw();

            Assert.Equal("3 OF A KIND", Text("UserLogText"));
            Assert.Equal("3", Text("WinAmountText"));
            Assert.Equal("3", Text("WinLayerText"));
            Assert.Equal("Videopoker_Collect", Text("DrawButtonText"));
            Assert.NotNull(GameObject.Find("DoubleUpButton"));
            Assert.Equal("49,999", Text("BalanceText"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void CollectAddsTheWinToTheBalanceOnceEvenWhileTheWinLayerShows()
        {
            OpenTable("JacksOrBetter");
            Deal(174);
            Draw();
            Assert.NotNull(GameObject.Find("WinLayerText"));

            // The collect adds the 3: 49,999 + 3 gives 50,002. It also takes the double-up button
            // away.
            Assert.True(Launch.Tap("DrawButton"));
            Launch.Wait(2f);
            Assert.Equal("50,002", Text("BalanceText"));
            Assert.Equal("DealButtonText", Text("DrawButtonText"));
            Assert.Null(GameObject.Find("DoubleUpButton"));
            // Once the win layer has closed, the next press deals: it takes the stake.
            Launch.Wait(5f);
            Assert.Null(GameObject.Find("WinLayerText"));
            // A deal after the win layer has closed takes a new stake: 50,002 - 1 gives 50,001.
            Assert.True(Launch.Tap("DrawButton"));
            Launch.Wait(0.1f);
            Assert.Equal("50,001", Text("BalanceText"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ADealDuringTheCollectsCountUpLeavesThePlayersBalance()
        {
            OpenTable("JacksOrBetter");
            Deal(174);
            Draw();
            // The collect sweeps the cards back (about a second) while the balance counts up (1.5 s).
            Assert.True(Launch.Tap("DrawButton"));
            Launch.Wait(1.1f);
            // The deal lands about halfway through the 1.5 s count-up; both the stored balance and
            // the label must end at 49,999 + 3 - 1 = 50,001.
            Deal(3);
            Launch.Wait(3f);
            Assert.Equal(50001, Player().getBalance());
            Assert.Equal("50,001", Text("BalanceText"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void DoubleUpDoublesOnATieAndLosesAllToADealersAceOverATwo()
        {
            OpenTable("JacksOrBetter");
            Deal(174);
            Draw();
            Launch.Wait(3f);

            // Seed 7 gives the dealer a 7; picking slot 2 shows another 7, and the tie doubles the
            // win from 3 to 6.
            Random.InitState(7);
            Assert.True(Launch.Tap("DoubleUpButton"));
            Launch.Wait(0.5f);
            Assert.Equal("7_diamonds", Card(0));
            Assert.True(Launch.Tap("Card2"));
            Launch.Wait(1f);
            Assert.Equal("7_spades", Card(2));
            Assert.Equal("6", Text("WinAmountText"));

            // Seed 68 gives the dealer an ace; the picked 2 loses, the win drops to 0 and
            // double-up is no longer offered.
            Random.InitState(68);
            Assert.True(Launch.Tap("DoubleUpButton"));
            Launch.Wait(0.5f);
            Assert.Equal("ace_diamonds", Card(0));
            Assert.True(Launch.Tap("Card1"));
            // A collect while the card turns over takes nothing: the draw button waits for the card.
            Launch.Tap("DrawButton");
            Launch.Wait(1f);
            Assert.Equal("2_spades", Card(1));
            Assert.Equal("0", Text("WinAmountText"));
            Assert.Null(GameObject.Find("DoubleUpButton"));

            // Collecting a win of 0 leaves the balance at the stake-reduced 49,999.
            Assert.True(Launch.Tap("DrawButton"));
            Launch.Wait(2f);
            Assert.Equal("49,999", Text("BalanceText"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ReachingTheLevelsXpOpensTheLevelUpPopupWhichPaysItsRewardOnce()
        {
            OpenTable("JacksOrBetter");
            // 199 XP plus the 1 XP of the deal reaches the 200 that level 2 needs.
            Player().addScore(199);
            Deal(3);
            Draw();

            Assert.Equal(2, Player().getLevel());
            Launch.Wait(2f);
            Assert.Equal("2", Text("LevelUpLevelText"));
            Assert.Equal("400", Text("LevelUpRewardText"));
            Assert.True(Launch.Tap("LevelUpScreenButton"));
            // The close and the second screen tap are left unchecked; the balance below shows the
            // 400 reward was paid only once: 50,000 - 1 + 400 gives 50,399.
            Launch.Tap("LevelUpCloseButton");
            Launch.Tap("LevelUpScreenButton");
            Launch.Wait(2f);

            Assert.Null(GameObject.Find("LevelUpRewardText"));
            Assert.Equal("50,399", Text("BalanceText"));
            Assert.Equal("2", Text("LevelLabel"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void PayTableShowsItsRowsASampleHandForATappedRowAndCloses()
        {
            OpenTable("JacksOrBetter");
            // Row 0 is the top rank and row 8 the lowest, matching the highest and lowest Jacks
            // multipliers in the pay-table test.
            Assert.True(Launch.Tap("PayTableButton"));
            Launch.Wait(1f);

            Assert.Equal("ROYAL FLUSH", Text("PayTableRow0/RowText"));
            Assert.Equal("250X", Text("PayTableRow0/RowMultiplier"));
            Assert.Equal("JACKS OR BETTER", Text("PayTableRow8/RowText"));
            Assert.Equal("1X", Text("PayTableRow8/RowMultiplier"));
            // Row 2 holds the 25x rank, and its sample hand is four aces with a kicker.
            Assert.True(Launch.Tap("PayTableRow2"));
            Launch.Wait(1f);
            string[] hand = new string[5];
            for (int slot = 0; slot < 5; slot++)
            {
                hand[slot] = GameObject.Find("PayTableCard" + slot).GetComponent<tk2dSprite>().CurrentSprite.name;
            }
            Assert.Equal(new[] { "ace_hearts", "ace_clubs", "ace_diamonds", "ace_spades", "5_diamonds" }, hand);

            Assert.True(Launch.Tap("PayTableCloseButton"));
            Launch.Wait(0.5f);
            Assert.Null(GameObject.Find("PayTableRow0"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheDebugButtonTurnsADrawWithNothingHeldIntoARoyalFlush()
        {
            OpenTable("JacksOrBetter");
            // The debug button is pressed before the deal; with nothing held after seed 3, the
            // draw still makes a royal flush.
            Assert.True(Launch.Tap("DebugRoyalFlushButton"));
            Deal(3);
            Draw();

            Assert.Equal("ace_hearts", Card(4));
            Assert.Equal("ROYAL FLUSH", Text("UserLogText"));
            Assert.Equal("250", Text("WinAmountText"));
            Assert.NotNull(GameObject.Find("RoyalFlush"));
            // The special-win popup must be closed before the collect: 49,999 + 250 gives 50,249.
            Assert.True(Launch.Tap("SpecialWinCloseButton"));
            Assert.True(Launch.Tap("DrawButton"));
            Launch.Wait(2f);
            Assert.Equal("50,249", Text("BalanceText"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void OutOfCoinsTheDealIsRefusedAndTheCoinStoreComesBeforeTheAlert()
        {
            OpenTable("JacksOrBetter");
            // addBalance with minus the balance brings the balance to exactly 0.
            Player().addBalance(-Player().getBalance());

            Assert.True(Launch.Tap("DrawButton"));
            Launch.Wait(1f);
            // The refused deal takes no stake, leaves the button on deal and opens the coin store
            // instead of a dialog.
            Assert.Equal("Videopoker_Placebet", Text("UserLogText"));
            Assert.Equal(0, Player().getBalance());
            Assert.Equal("DealButtonText", Text("DrawButtonText"));
            Assert.Null(GameObject.Find("DialogMessage"));
            // The game server's combined store is ready, so it opens on its coin offers.
            Assert.NotNull(GameObject.Find("HorizontalOffers"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ATablesNoMoreCoinsOfferAndAGiftWithoutAScreenCreditTheirPremiumCoins()
        {
            // The pack credits coins 100,000, bookValueCoins 400,000 and baseVipCoins 5; the
            // checks below show the player gets 500,000 coins from a balance of 0, plus 5 premium
            // coins.
            server.SetReply("inAppPack_payload", "{\"success\":true,\"imageUrl\":\"" + server.ImageUrl + "\",\"data\":[{\"packId\":\"com.melriria.videopoker.s19\","
                + "\"priceCurrencyValue\":19.99,\"coins\":100000,\"bookValueCoins\":400000,\"baseVipCoins\":5}]}");
            OpenTable("JacksOrBetter");
            Player().addBalance(-Player().getBalance());
            Assert.True(Launch.Tap("DrawButton"));
            Launch.Wait(1f);
            // The offer's hit areas: the whole image, the bottom strip, then the pack's column.
            Transform offer = Object.FindObjectOfType<DynamicNoMoreCoinsScreen>().transform;
            // Clicks the third button whose name starts with DynamicNoMoreCoinsButton directly, so
            // the pack's column is chosen without relying on screen positions over overlapping hit
            // areas.
            Enumerable.Range(0, offer.childCount).Select(offer.GetChild).Where(t => t.name.StartsWith("DynamicNoMoreCoinsButton")).ElementAt(2).GetComponent<tk2dUIItem>().SimulateClick();
            Launch.Wait(1f);
            // Completes the purchase for the pack's id with a receipt string, as if the store had
            // confirmed it.
            Unibiller.CompletePurchaseForTest("com.melriria.videopoker.s19", "receipt-7");
            Launch.Wait(2f);
            Assert.Equal(500000, Player().getBalance());
            Assert.Equal(5, Player().getPremiumBalance());

            // A table has no special-gift screen: the gift is credited at once, premium coins too.
            server.SetReply("specialgift", "{\"active\":true,\"coins\":\"20000\",\"premium_coins\":\"5\",\"levels\":\"1\",\"msg\":\"A GIFT\","
                + "\"background_image_url\":\"" + server.ImageUrl + "\",\"coin_graphics_image_url\":\"" + server.ImageUrl + "\"}");
            // Pausing and resuming is what fetches the gift here; it adds 20,000 coins (500,000 to
            // 520,000) and 5 premium coins (5 to 10).
            EngineHost.Pause(true);
            EngineHost.Pause(false);
            Launch.Wait(2f);
            Assert.Equal(520000, Player().getBalance());
            Assert.Equal(10, Player().getPremiumBalance());
            Assert.Empty(EngineHost.Exceptions);
        }

        [Theory]
        [InlineData("JS JC 7H 4D 9S", "POKER_RESULT_JACKORHIGHER", "11000")]
        [InlineData("TS TC 7H 4D 9S", "POKER_RESULT_NONE", "00000")]
        [InlineData("KS KC 7H 7D 9S", "POKER_RESULT_TWOPAIR", "11110")]
        [InlineData("KS KC KH 7D 9S", "POKER_RESULT_THREEOFAKIND", "11100")]
        [InlineData("AS 2C 3H 4D 5S", "POKER_RESULT_STRAIGHT", "11111")]
        [InlineData("TS JC QH KD AS", "POKER_RESULT_STRAIGHT", "11111")]
        [InlineData("AS 8S 3S QS JS", "POKER_RESULT_FLUSH", "11111")]
        [InlineData("KS KC KH AD AS", "POKER_RESULT_FULLHOUSE", "11111")]
        [InlineData("AS AC AH AD 5S", "POKER_RESULT_FOUROFAKIND", "11110")]
        [InlineData("9H 5H 6H 7H 8H", "POKER_RESULT_STRAIGHTFLUSH", "11111")]
        [InlineData("AD TD JD QD KD", "POKER_RESULT_ROYALFLUSH", "11111")]
        [InlineData("KS KC WD 7H 9S", "POKER_RESULT_THREEOFAKIND", "11100")]
        [InlineData("KS WC WD 7H 9S", "POKER_RESULT_THREEOFAKIND", "11100")]
        [InlineData("TS 7C WD 8H 9S", "POKER_RESULT_STRAIGHT", "11111")]
        [InlineData("KS KC WD 7H 7S", "POKER_RESULT_FULLHOUSE", "11111")]
        [InlineData("KS 4S WD 7S 9S", "POKER_RESULT_FLUSH", "11111")]
        [InlineData("KS KC WD WH 9S", "POKER_RESULT_FOUROFAKIND", "11110")]
        [InlineData("KS KC KD KH WS", "POKER_RESULT_FIVEOFAKIND", "11111")]
        [InlineData("KS KC WD WH WS", "POKER_RESULT_FIVEOFAKIND", "11111")]
        [InlineData("5H 6H WD 8H 9H", "POKER_RESULT_STRAIGHTFLUSH", "11111")]
        [InlineData("TD WC QD WH AD", "POKER_RESULT_WILDROYALFLUSH", "11111")]
        [InlineData("KC QC JC WD WH", "POKER_RESULT_WILDROYALFLUSH", "11111")]
        [InlineData("KH QH TH WD WS", "POKER_RESULT_WILDROYALFLUSH", "11111")]
        [InlineData("WD WC 5D WH WS", "POKER_RESULT_FOURDUCES", "11011")]
        public void HandsAreRankedWithDeucesWildAndTheirWinningCardsMarked(string cards, string rank, string winning)
        {
            VideoPokerCard[] hand = new VideoPokerCard[5];
            string[] codes = cards.Split(' ');
            for (int i = 0; i < 5; i++)
            {
                // The second character picks the suit: S, C and H map to their suits, and any
                // other letter gives diamonds.
                eCardsSuit suit = codes[i][1] == 'S' ? eCardsSuit.SPADES : codes[i][1] == 'C' ? eCardsSuit.CLUBS : codes[i][1] == 'H' ? eCardsSuit.HEARTS : eCardsSuit.DIAMONDS;
                // The first character's index in the string plus one gives the value, A as 1, T as
                // 10, K as 13 and the wild W as 14.
                hand[i] = new VideoPokerCard(suit, (eCardValue)("A23456789TJQKW".IndexOf(codes[i][0]) + 1));
            }
            VideoPokerHand pokerHand = new VideoPokerHand(hand);

            Assert.Equal(rank, pokerHand.findPokerMatches().ToString());
            // WininngCards is shown as one flag per card; for the four deuces and a 5, only the 5
            // is unmarked ("11011").
            Assert.Equal(winning, string.Concat(pokerHand.WininngCards.Select(held => held ? "1" : "0")));
        }

        [Fact]
        public void EachTablePaysItsOwnRanks()
        {
            var jacks = VideoPokerPayTableData.getPayTableData(eVideoPokerThemes.JACKS_OR_BETTER);
            var deuces = VideoPokerPayTableData.getPayTableData(eVideoPokerThemes.DUCES_WILD);

            // The multipliers are listed in rank-key order; Jacks or Better has nine ranks, and
            // the deuces table has ten, including two ranks at 2x.
            Assert.Equal(new[] { 1, 2, 3, 4, 6, 9, 25, 50, 250 }, jacks.Keys.OrderBy(r => r).Select(r => jacks[r].BetMultiplayer));
            Assert.Equal(new[] { 1, 2, 2, 3, 5, 9, 15, 25, 200, 250 }, deuces.Keys.OrderBy(r => r).Select(r => deuces[r].BetMultiplayer));
        }
    }
}
