using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
    /// <summary>
    /// Side experiences, each switched on in a machine of its own (Wolves' reels, bet 1 on 9 lines),
    /// spun from the machine's spin button with Random seeded so that the feature triggers.
    /// </summary>
    public class WildRespinAndSwapSideExperiencesTests : SpinTest
    {
        /// <summary>
        /// Taps spin and lets the spin run to its end; gives the result the view showed.
        /// </summary>
        private static ISpinResult Spin(float seconds = 6)
        {
            Launch.Tap("SpinButton");
            Launch.Wait(seconds);
            SpinDirector director = Object.FindObjectOfType<SpinDirector>();
            return (ISpinResult)typeof(SpinDirector).GetField("spinResult", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(director);
        }

        private static List<T> SymbolData<T>(ISpinResult result)
        {
            return result.resultSet.actualSymbolsArray.getResultSymbolsList().SelectMany(symbol => symbol.sideExperiences).OfType<T>().ToList();
        }

        // What a respin series draws: the column, the phoenix, the sticky glows and the line trails.
        private static IEnumerable<string> SeriesGraphics()
        {
            string[] names = { "RespinLeftColumn(Clone)", "RespinPhoenix(Clone)", "StickySymbolGlow(Clone)", "line(Clone)" };
            return EngineHost.AllGameObjects().Select(g => g.name).Where(names.Contains);
        }

        [Fact]
        public void AWildMultipliesTheSpinWinByItsRolledMultiplier()
        {
            OpenMachine("WildMultipliers", 2);
            ISpinResult result = Spin();
            // One wild, rolled x2: the lines pay 13, the wild adds another 13.
            WildMultiplierSideExperienceSymbolData wild = Assert.Single(SymbolData<WildMultiplierSideExperienceSymbolData>(result));
            Assert.Equal(2, wild.multiplier);
            // It shows as the x2 wild.
            Assert.NotNull(GameObject.Find("WildMultiplierDoubleAnimation(Clone)"));
            Assert.Equal(13, result.sideExperincesWins);
            Assert.Equal("26", Text("WinLabel"));
            Assert.Equal("50,017", Text("BalanceLabel"));
            Spin();
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void APickedSymbolTurnsWildEverywhereBeforeTheLinesPay()
        {
            OpenMachine("SymbolsToWild", 1);
            ISpinResult result = Spin();
            // Seed 1 picks the king (NORMAL_2): its three cells are wild when the lines are paid,
            // and after the side reel settles on the king (its second symbol) the view shows them
            // as wilds.
            List<SymbolsToWildSideExperienceSymbolData> changed = SymbolData<SymbolsToWildSideExperienceSymbolData>(result);
            Assert.Equal(3, changed.Count);
            Assert.All(changed, cell => Assert.Equal((int)OddsData.SYMBOLS.NORMAL_2, cell.preSymbolType));
            Assert.All(changed, cell => Assert.Equal("Wild", cell.symbol.spriteName));
            Assert.DoesNotContain(result.resultSet.actualSymbolsArray.getResultSymbolsList(), cell => cell.itemIdentifier == "CRD_13Icon");
            PandaEasterSideExperienceAnimationController sideReel = Object.FindObjectOfType<PandaEasterSideExperienceAnimationController>();
            Assert.Equal(1, typeof(PandaEasterSideExperienceAnimationController).GetField("m_SideBarSymbolActive", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(sideReel));
            Assert.Equal("40", Text("WinLabel"));
            Assert.Equal("50,031", Text("BalanceLabel"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void AWeightedReelTurnsEntirelyWildAndPays()
        {
            OpenMachine("AllWaysWild", 5);
            ISpinResult result = Spin();
            // Seed 5 draws the second reel (weight 4 of 21): its three cells are wild, shown as
            // wilds, and the lines through it pay 60 at bet 1.
            List<AllWaysWildSideExperienceSymbolData> wildReel = SymbolData<AllWaysWildSideExperienceSymbolData>(result);
            Assert.Equal(3, wildReel.Count);
            Assert.All(result.resultSet.actualSymbols[1], cell => Assert.Equal((int)OddsData.SYMBOLS.WILD, cell.symbolIdentifier));
            Assert.All(wildReel, cell => Assert.Equal("Wild", cell.Symbol.spriteName));
            Assert.Equal("60", Text("WinLabel"));
            Assert.Equal("50,051", Text("BalanceLabel"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ARespinSeriesLocksTheLeftColumnAndPlaysItsSpinsForFree()
        {
            OpenMachine("Respins", 5);
            ISpinResult trigger = Spin(10);
            // Seed 5 starts a series of 3 respins (the only weight): the left column turns to the
            // phoenix and the popup counts the spins.
            Assert.True(trigger.hasRespin);
            Assert.All(trigger.resultSet.actualSymbols[0], cell => Assert.Equal("NORMAL_5", cell.itemIdentifier));
            Assert.Equal("3", Text("RespinsLeftLabel"));
            Assert.Equal("49,991", Text("BalanceLabel"));

            // The three respins run by themselves, the column standing; they cost nothing (and
            // none of them pays).
            Launch.Wait(10);
            Assert.Null(GameObject.Find("RespinsLeftLabel"));
            Assert.Equal("49,991", Text("BalanceLabel"));
            // The series' column, phoenix and outline trails leave with it.
            Launch.Wait(5);
            Assert.Empty(SeriesGraphics());
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void PhoenixesStickThroughTheRespinsAndTurnWildForTheFinale()
        {
            OpenMachine("StickySymbols", 5);
            ISpinResult last = Spin(22.5f);
            // Seed 5 starts a series of 3 respins; every phoenix that lands stays where it is, and
            // on the last respin the 7 locked phoenixes (the left column, two each on the next two
            // reels) are wild: the finale shows their 820, on top of the 5 won before.
            List<StickySymbolsSideExperienceSymbolData> locked = SymbolData<StickySymbolsSideExperienceSymbolData>(last);
            Assert.Equal(7, locked.Count);
            Assert.All(last.resultSet.actualSymbolsArray.getResultSymbolsList().Where(cell => cell.itemIdentifier == "NORMAL_5"), cell => Assert.Equal((int)OddsData.SYMBOLS.WILD, cell.symbolIdentifier));
            Assert.Equal(820, last.winAmount);
            Assert.Equal("820", Text("RespinWinLabel"));

            Launch.Wait(3);
            Assert.Null(GameObject.Find("RespinWinLabel"));
            Assert.Equal("825", Text("WinLabel"));
            Assert.Equal("50,816", Text("BalanceLabel"));
            // The locked phoenixes stand over their cells while the lines show; the next spin
            // carries them away.
            Assert.Equal(7, Object.FindObjectsOfType<AnimatedStickySideExperienceSymbol>().Length);
            Spin();
            Assert.Empty(Object.FindObjectsOfType<AnimatedStickySideExperienceSymbol>());
            Assert.Empty(SeriesGraphics());
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void AfterThePayoutSomeSymbolsSwapTheirArt()
        {
            OpenMachine("SymbolSwapping", 5);
            ISpinResult result = Spin();
            // Seed 5 passes the swap odds and swaps two cells at random: each gets the swapper
            // overlay, which plays, fades and goes, and the symbol shows again.
            List<SymbolSwappingSideExperienceSymbolData> swapped = SymbolData<SymbolSwappingSideExperienceSymbolData>(result);
            Assert.Equal(2, swapped.Count);
            Assert.All(swapped, cell => Assert.True(cell.swappingSymbol == null));
            Assert.All(swapped, cell => Assert.Equal(1f, cell.symbol.sprite.GetComponent<tk2dSprite>().color.a));
            Assert.Equal("49,991", Text("BalanceLabel"));

            // A singular swap of the same two symbols gives control back once, when their fades end.
            List<SymbolSwappingSideExperienceSymbolData> singular = swapped.Select(cell =>
            {
                var data = new SymbolSwappingSideExperienceSymbolData(true, cell.originalItemIdentifier, cell.originalSymbolIdentifier, e_swappingMethod.SINGULAR) { symbol = cell.symbol };
                data.setSymbolToGoBackToAfterTransition("NORMAL_1");
                return data;
            }).ToList();
            int completions = 0;
            Object.FindObjectOfType<SymbolSwappingAnimationController>().RunSymbolSwappingAnimation(singular, () => completions++);
            Launch.Wait(2);
            Assert.Equal(1, completions);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ALosingSpinGetsMatchAnyWildsThatMakeItPay()
        {
            OpenMachine("MatchAny", 5);
            ISpinResult result = Spin();
            // Seed 5 draws a losing grid, rolls under the lose odds (0.29) and places 5 regular
            // wilds: the lines now pay 423, and each wild shows the wild overlay over its symbol.
            List<MatchAnySideExperienceSymbolData> wilds = SymbolData<MatchAnySideExperienceSymbolData>(result);
            Assert.Equal(5, wilds.Count);
            Assert.All(wilds, wild => Assert.Equal(MatchAnySideExperienceSymbolData.matchExperienceType.REGULAR_WILD, wild.experienceType));
            Assert.All(wilds, wild => Assert.False(wild.symbol.sprite.gameObject.activeSelf));
            Assert.All(wilds, wild => Assert.NotNull(wild.symbol.transform.Find("MatchAnyWild(Clone)")));
            Assert.Equal("423", Text("WinLabel"));
            Assert.True(Launch.Tap("BigWinCloseButton"));
            Launch.Wait(2f);
            Assert.Equal("50,414", Text("BalanceLabel"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void AWildReelThatStandsInTheNextSpinDoesNotTurn()
        {
            // Seeds 3 and 4 both draw the fourth reel wild: in the second spin it stays still while
            // the others turn.
            OpenMachine("AllWaysWild", 3);
            Spin();
            Transform wildReel = GameObject.Find("Reel3").transform;
            Transform turningReel = GameObject.Find("Reel2").transform;
            Vector3 wildReelAtRest = wildReel.localPosition;
            Vector3 turningReelAtRest = turningReel.localPosition;
            Random.InitState(4);
            Launch.Tap("SpinButton");
            Launch.Wait(0.5f);
            Assert.Equal(wildReelAtRest, wildReel.localPosition);
            Assert.NotEqual(turningReelAtRest, turningReel.localPosition);
            Launch.Wait(5);
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
