using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
    /// <summary>
    /// Side experiences, each switched on in a shipped machine of its own (bet 1
    /// on 9 lines), from a tap on the spin button with Random seeded so that the feature triggers;
    /// the cascade machines' challenge on the trail's Avalanche_SingleLine.
    /// </summary>
    public class ArmedWildsBlanksEligibilityAndRewardsTests : SpinTest
    {
        private static void Spin(float seconds = 6)
        {
            Launch.Tap("SpinButton");
            Launch.Wait(seconds);
        }

        /// <summary>The sprites the reels show, reel by reel, top row first.</summary>
        private static List<string[]> Reels()
        {
            return Object.FindObjectsOfType<Reel>().OrderBy(reel => reel.reelNumber)
                .Select(reel => reel.symbolList.Select(symbol => symbol.spriteName).ToArray()).ToList();
        }

        [Fact]
        public void AfterItsCooldownAnArmedSpinPutsGoldenWildsOnTheFirstThreeReels()
        {
            OpenMachine("Presets", 2);
            // Two spins of cooldown, the third arms the preset (seed 2), the fourth shows it.
            for (int i = 0; i < 3; i++)
            {
                Spin();
                Assert.DoesNotContain("GoldenWild", Reels().SelectMany(reel => reel));
            }
            Spin();
            List<string[]> reels = Reels();
            Assert.All(reels.Take(3), reel => Assert.Equal(new[] { "GoldenWild", "GoldenWild", "GoldenWild" }, reel));
            // The other reels come from the enforced odds table, mostly dragons: 1,860 is paid.
            Assert.Equal("1,860", Text("WinLabel"));
            Launch.Tap("BigWinCloseButton");
            Launch.Wait(3);
            // With the 13 the three spins before it won.
            Assert.Equal("51,837", Text("BalanceLabel"));
            // The next spin is an ordinary one again.
            Spin();
            Assert.DoesNotContain("GoldenWild", Reels().SelectMany(reel => reel));
            Assert.Empty(EngineHost.Exceptions);
        }

        private static IEnumerable<bool> Eligibility(ISpinResult result)
        {
            return result.resultSet.actualSymbols.SelectMany(reel => reel).SelectMany(symbol => symbol.sideExperiences)
                .OfType<JackpotEligibilitySideExperienceSymbolData>().Select(data => data.IsEligible);
        }

        [Fact]
        public void BelowTheEligibleBetJackpotSymbolsAreGreyAndEveryBetPerLineFromItIsEligible()
        {
            OpenMachine("Eligibles", 7);
            Spin();
            // Seed 7 draws two jackpot symbols at bet 1, below the machine's eligible bet of 2.
            string[] symbols = Reels().SelectMany(reel => reel).ToArray();
            Assert.Equal(2, symbols.Count(name => name == "Jackpot_grey"));
            Assert.DoesNotContain("Jackpot", symbols);

            Launch.Wait(6);
            // Eligibility is the bet per line against the minimum: 2 a line is eligible, 1 is not.
            Assert.Equal(Enumerable.Repeat(true, 15), Eligibility(spinService.spin(2, 9)));
            Assert.Equal(Enumerable.Repeat(false, 15), Eligibility(spinService.spin(1, 9)));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void BlanksAlternateWithSymbolsAndAReelWhoseTopTurnsBlankStopsHalfAStepOff()
        {
            OpenMachine("Blanks", 7);
            for (int spin = 0; spin < 3; spin++)
            {
                List<string[]> before = Reels();
                Spin();
                List<string[]> after = Reels();
                Reel[] reels = Object.FindObjectsOfType<Reel>().OrderBy(reel => reel.reelNumber).ToArray();
                for (int i = 0; i < after.Count; i++)
                {
                    // Every reel shows a blank between two symbols or a symbol between two blanks.
                    bool topBlank = after[i][0] == "Blank";
                    Assert.Equal(new[] { topBlank, !topBlank, topBlank }, after[i].Select(name => name == "Blank").ToArray());
                    // A reel whose top changes between blank and symbol turns an odd number of
                    // symbols, so it lands half a step off; otherwise an even number.
                    bool changed = (before[i][0] == "Blank") != topBlank;
                    Assert.Equal(changed, reels[i].numOfPopulatedSymbols % 2 == 1);
                }
            }
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ThreeTargetSymbolsHighlightBeforeTheScatterAndAddTheirFreeSpins()
        {
            OpenMachine("Rewards", 7);
            Spin(3);
            // Seed 7 lands three scatters, the target symbols: the highlight plays before the
            // scatter screen, which shows the scatters' own 5 free spins.
            Assert.NotNull(GameObject.Find("SymbolsRewardFreeSpinsHighlight(Clone)"));
            Assert.Null(GameObject.Find("CloseButton"));
            Launch.Wait(5);
            GameObject freeSpins = Object.FindObjectOfType<WinScatterScreen>().TextFreeSpinsObject;
            Assert.Equal("5", ((ITextComponent)freeSpins.GetComponent(typeof(ITextComponent))).text);
            Launch.Tap("CloseButton");
            Launch.Wait(0.1f);
            // The target symbols add their 5: the run has 10 free spins.
            Assert.Equal("10", Text("FreeSpinsAmount"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ACascadeMachineOpenedForAChallengeCountsItsCascadesSymbols()
        {
            Launch.Wait(0.5f);
            ChallengeConstructorData challenge = new ChallengeConstructorData("avalanche-bronze", eChallengeType.SYMBOL_COLLECTION_CHALLENGE,
                eChallengeRewardType.BRONZE_CHALLENGE, 5000, "Avalanche", "Collect 50 pearls", new Dictionary<string, string>());
            challenge.target = 50;
            challenge.symbolToCollect = OddsData.SYMBOLS.NORMAL_1;
            AppEnvironment.instance.setPendingStageData("Avalanche_SingleLine", challenge);
            OpenMachine("Avalanche_SingleLine", 16);
            Launch.Tap("ChallengeGoButton");
            Launch.Wait(1);
            Assert.Equal("0/50", Text("ChallengeProgressText"));
            Spin(12);
            // Seed 16 lands a draw that cascades on the one line: the pearls of every step
            // count, 7 in all (3 on the first).
            Assert.Equal("7/50", Text("ChallengeProgressText"));
            Assert.Equal("88", Text("WinLabel"));
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
