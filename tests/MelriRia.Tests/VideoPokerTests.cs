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

        private static void OpenTable(string table)
        {
            Launch.Wait(1f);
            Assert.True(Launch.Tap(table));
            Launch.Wait(1f);
            Assert.Equal(table, AppEnvironment.instance.getStageName());
        }

        private static void Deal(int seed)
        {
            Random.InitState(seed);
            Assert.True(Launch.Tap("DrawButton"));
            Launch.Wait(1.5f);
        }

        private static void Draw()
        {
            Assert.True(Launch.Tap("DrawButton"));
            Launch.Wait(2.5f);
        }

        private static Player Player()
        {
            VideoPokerService table = Object.FindObjectOfType<VideoPokerService>();
            return (Player)typeof(VideoPokerService).GetField("player", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(table);
        }

        private static string Card(int slot)
        {
            return GameObject.Find("Card" + slot).GetComponent<tk2dSprite>().CurrentSprite.name;
        }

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
        public void DeucesWildOpensFromTheLobbyHoldsItsWildThreeOfAKindAndLeaves()
        {
            OpenTable("DucesWild");
            Deal(1);

            Assert.Equal(new[] { "king_hearts", "6_hearts", "king_diamonds", "2_spadeswild_suffix", "9_clubs" }, new[] { Card(0), Card(1), Card(2), Card(3), Card(4) });
            Assert.Equal("10110", Held());
            Draw();
            Assert.Equal("3 OF A KIND", Text("UserLogText"));
            Assert.Equal("1", Text("WinAmountText"));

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
            Player().addScore(200);
            Player().levelUp();
            Player().addBalance(3 - Player().getBalance());
            Launch.Tap("HomeButton");
            Launch.Wait(1f);
            OpenTable("JacksOrBetter");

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
            Random.InitState(174);
            Assert.True(Launch.Tap("DrawButton"));
            Launch.Wait(0.1f);
            Assert.Equal("49,999", Text("BalanceText"));
            Assert.Equal(1, Player().getScore());
            Launch.Wait(1.5f);

            Assert.Equal(new[] { "7_clubs", "7_spades", "7_diamonds", "jack_clubs", "ace_spades" }, new[] { Card(0), Card(1), Card(2), Card(3), Card(4) });
            Assert.Equal("11100", Held());
            Assert.Equal("Videopoker_Hold", Text("UserLogText"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TappingACardHoldsItForTheDrawAndTappingAgainReleasesIt()
        {
            OpenTable("JacksOrBetter");
            Deal(3);
            Assert.Equal("00000", Held());

            Assert.True(Launch.Tap("Card1"));
            Assert.True(Launch.Tap("Card4"));
            Assert.Equal("01001", Held());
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
        public void CollectAddsTheWinToTheBalance()
        {
            OpenTable("JacksOrBetter");
            Deal(174);
            Draw();
            Launch.Wait(3f);

            Assert.True(Launch.Tap("DrawButton"));
            Launch.Wait(2f);
            Assert.Equal("50,002", Text("BalanceText"));
            Assert.Equal("DealButtonText", Text("DrawButtonText"));
            Assert.Null(GameObject.Find("DoubleUpButton"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void DoubleUpDoublesOnATieAndLosesAllToADealersAceOverATwo()
        {
            OpenTable("JacksOrBetter");
            Deal(174);
            Draw();
            Launch.Wait(3f);

            Random.InitState(7);
            Assert.True(Launch.Tap("DoubleUpButton"));
            Launch.Wait(0.5f);
            Assert.Equal("7_diamonds", Card(0));
            Assert.True(Launch.Tap("Card2"));
            Launch.Wait(1f);
            Assert.Equal("7_spades", Card(2));
            Assert.Equal("6", Text("WinAmountText"));

            Random.InitState(68);
            Assert.True(Launch.Tap("DoubleUpButton"));
            Launch.Wait(0.5f);
            Assert.Equal("ace_diamonds", Card(0));
            Assert.True(Launch.Tap("Card1"));
            Launch.Wait(1f);
            Assert.Equal("2_spades", Card(1));
            Assert.Equal("0", Text("WinAmountText"));
            Assert.Null(GameObject.Find("DoubleUpButton"));

            Assert.True(Launch.Tap("DrawButton"));
            Launch.Wait(2f);
            Assert.Equal("49,999", Text("BalanceText"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ReachingTheLevelsXpOpensTheLevelUpPopupWhichPaysItsRewardOnce()
        {
            OpenTable("JacksOrBetter");
            Player().addScore(199);
            Deal(3);
            Draw();

            Assert.Equal(2, Player().getLevel());
            Launch.Wait(2f);
            Assert.Equal("2", Text("LevelUpLevelText"));
            Assert.Equal("400", Text("LevelUpRewardText"));
            Assert.True(Launch.Tap("LevelUpScreenButton"));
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
            Assert.True(Launch.Tap("PayTableButton"));
            Launch.Wait(1f);

            Assert.Equal("ROYAL FLUSH", Text("PayTableRow0/RowText"));
            Assert.Equal("250X", Text("PayTableRow0/RowMultiplier"));
            Assert.Equal("JACKS OR BETTER", Text("PayTableRow8/RowText"));
            Assert.Equal("1X", Text("PayTableRow8/RowMultiplier"));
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
            Assert.True(Launch.Tap("DebugRoyalFlushButton"));
            Deal(3);
            Draw();

            Assert.Equal("ace_hearts", Card(4));
            Assert.Equal("ROYAL FLUSH", Text("UserLogText"));
            Assert.Equal("250", Text("WinAmountText"));
            Assert.NotNull(GameObject.Find("RoyalFlush"));
            Assert.True(Launch.Tap("SpecialWinCloseButton"));
            Assert.True(Launch.Tap("DrawButton"));
            Launch.Wait(2f);
            Assert.Equal("50,249", Text("BalanceText"));
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
