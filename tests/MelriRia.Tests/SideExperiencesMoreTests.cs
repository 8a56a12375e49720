using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
    /// <summary>
    /// The symbol side bar, coin rain, genie and jumping wilds, each switched on in a shipped
    /// machine of its own (bet 1 on all its lines), from a tap on the spin button with Random
    /// seeded so that it triggers.
    /// </summary>
    public class SideExperiencesMoreTests : SpinTest
    {
        private static void Spin()
        {
            Launch.Tap("SpinButton");
            Launch.Wait(8);
            if (Launch.Tap("BigWinCloseButton"))
            {
                Launch.Wait(3);
            }
        }

        private static int Wilds()
        {
            return Object.FindObjectsOfType<Reel>().Sum(r => r.symbolList.Count(s => s.sprite.CurrentSprite.name == "Wild"));
        }

        [Fact]
        public void TheSideBarPaysItsRewardWhenItsSymbolsFillTheBar()
        {
            OpenMachine("SymbolSideBars", 2);
            // A new player sees the instructions first.
            Launch.Tap("SideBarInstructionsButton");
            Spin();
            Spin();
            Assert.Null(GameObject.Find("SideBarCollectButton"));
            // The third spin brings the sixth symbol to collect: seven symbols of 5 coins each
            // (half the total bet of 9, rounded up) fill the bar, and its win screen shows 35.
            Spin();
            Assert.Equal("35", Text("SideBarWinLabel"));
            Launch.Tap("SideBarCollectButton");
            Launch.Wait(5);
            Assert.Equal("35", Text("WinLabel"));
            Assert.Equal("0", Text("SideBarRewardLabel"));
            Assert.Equal("50,101", Text("BalanceLabel"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheSideBarKeepsItsProgressWhenThePlayerComesBack()
        {
            OpenMachine("SymbolSideBars", 2);
            Launch.Tap("SideBarInstructionsButton");
            Spin();
            Spin();
            Assert.Equal("25", Text("SideBarRewardLabel"));
            Relaunch();
            OpenMachine("SymbolSideBars", 2);
            // The bar shows the reward gathered before, and the instructions are not shown again.
            Assert.Equal("25", Text("SideBarRewardLabel"));
            Assert.Null(GameObject.Find("SideBarInstructionsButton"));
        }

        [Fact]
        public void CoinsRainOverTheReelsAndEachCoinIsCredited()
        {
            OpenMachine("CoinRain", 1361);
            Launch.Tap("SpinButton");
            Launch.Wait(6);
            // Seed 1361 brings the coin rain: 150 coins (three times the total bet of 50) fall
            // coin by coin onto the 53 the lines pay.
            Assert.NotNull(GameObject.Find("CoinRainSideExperience(Clone)"));
            Launch.Wait(20);
            Assert.Null(GameObject.Find("CoinRainSideExperience(Clone)"));
            Assert.Equal("203", Text("WinLabel"));
            Assert.Equal("50,153", Text("BalanceLabel"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheCoinRainNeedsATotalBetWhoseTripleIsAtLeastAHundred()
        {
            OpenMachine("CoinRain", 1361);
            Assert.Equal(150, spinService.spin(1, 50).sideExperincesWins);
            // The same draw on 9 lines would rain 27 coins, which rounds to 20: no rain.
            Random.InitState(1361);
            Assert.Equal(0, spinService.spin(1, 9).sideExperincesWins);
        }

        [Fact]
        public void TheGenieTurnsSymbolsOfALosingSpinIntoWilds()
        {
            OpenMachine("Genies", 1);
            // The genie waits 65 spins after the machine opens; from seed 1 it comes with the
            // 358th, on a spin that would lose.
            for (int i = 0; i < 357; i++)
            {
                spinService.spin(1, 9);
            }
            Launch.Tap("SpinButton");
            Launch.Wait(5);
            Assert.Equal(0, Wilds());
            // It flies to four symbols one after another, each turns wild, and the lines pay 40.
            Launch.Wait(40);
            Assert.Equal(4, Wilds());
            Assert.Equal("40", Text("WinLabel"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void JumpingWildsLandOnTheReelsAndPayAsWilds()
        {
            OpenMachine("JumpingWilds", 4);
            Spin();
            // Seed 4 sends four wilds onto the reels (the machine's weights give three or four);
            // as wilds they complete lines that pay 40 (nothing, were they not wilds).
            Assert.Equal(4, Wilds());
            Assert.Equal("40", Text("WinLabel"));
            Assert.Equal("50,031", Text("BalanceLabel"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void EachSpinGetsThreeOrFourJumpingWildsAsTheMachinesWeightsSay()
        {
            OpenMachine("JumpingWilds", 5);
            for (int i = 0; i < 100; i++)
            {
                ResultSymbolData[] jumping = spinService.spin(1, 9).resultSet.actualSymbolsArray.getResultSymbolsListWithinDimensions()
                    .Where(s => s.sideExperiences.Any(d => d.type == SideExperienceDataType.JUMPING_WILDS_EXPERIENCE)).ToArray();
                Assert.InRange(jumping.Length, 3, 4);
                Assert.All(jumping, s => Assert.Equal((int)OddsData.SYMBOLS.WILD, s.symbolIdentifier));
            }
        }
    }
}
