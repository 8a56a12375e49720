using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
    /// <summary>
    /// Side experiences, each switched on in a shipped machine of its own (bet 1 on 9
    /// lines), from a tap on the spin button with Random seeded so that the feature triggers.
    /// </summary>
    public class FreeSpinStampAndWildPathTests : SpinTest
    {
        private static void Spin(float seconds = 12)
        {
            Launch.Tap("SpinButton");
            Launch.Wait(seconds);
        }

        [Fact]
        public void AFreeSpinRunEndsOnTheSummaryOfItsSpinsAndTotalWin()
        {
            OpenMachine("Summaries", 7);
            Spin();
            // Seed 7 lands three scatters (5 free spins); the run's spins and big wins follow.
            Launch.Tap("CloseButton");
            // Each big win of the run holds it until its screen is closed.
            for (int i = 0; i < 30 && GameObject.Find("SummaryFreeSpins") == null; i++)
            {
                Launch.Tap("BigWinCloseButton");
                Launch.Wait(3);
            }
            Assert.Equal("5", Text("SummaryFreeSpins"));
            Assert.Equal("870", Text("SummaryWinAmount"));
            Launch.Tap("SummaryCloseButton");
            Launch.Wait(2);
            Assert.Null(GameObject.Find("SummaryWinAmount"));
            Assert.Equal("50,861", Text("BalanceLabel"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void EachScatterRollsItsOwnFreeSpinsOnAStampReelAndTheAwardIsTheirSum()
        {
            OpenMachine("Stamps", 7);
            Spin();
            // Seed 7 lands three scatters; each rolls a number on its stamp reel (a 1 shows none)
            // and the 11 free spins are the rolls' sum, not the scatter table's 5.
            StampItSymbolReelController[] stamps = Object.FindObjectsOfType<StampItSymbolReelController>();
            Assert.NotEmpty(stamps);
            Assert.All(stamps, stamp => Assert.True(stamp.numberReel.activeSelf && !stamp.abe.activeSelf));
            GameObject freeSpins = Object.FindObjectOfType<WinScatterScreen>().TextFreeSpinsObject;
            Assert.Equal("11", ((ITextComponent)freeSpins.GetComponent(typeof(ITextComponent))).text);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ScattersThatAllRollOneShowNoReelAndAwardTheirCount()
        {
            OpenMachine("Stamps", 3105);
            Spin();
            // Seed 3105 lands three scatters that each roll 1.
            GameObject freeSpins = Object.FindObjectOfType<WinScatterScreen>().TextFreeSpinsObject;
            Assert.Equal("3", ((ITextComponent)freeSpins.GetComponent(typeof(ITextComponent))).text);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void AfterTheScatterTheTigerStampsEverySymbolOnTheReelsWhichTheNextSpinCarriesAway()
        {
            OpenMachine("Tigers", 7);
            Spin(6);
            Assert.True(Launch.Tap("CloseButton"));
            Launch.Wait(3);
            // Seed 7 lands three scatters: after the scatter display (its screen closed) a stamp
            // lands on each of the 15 symbols on the reels, and is handed to its reel.
            StampController[] stamps = Object.FindObjectsOfType<StampController>();
            Assert.Equal(15, stamps.Length);
            Assert.All(stamps, stamp => Assert.NotNull(stamp.GetComponentInParent<Reel>()));
            // The first free spin carries them away: none is left once it stops.
            Launch.Wait(3);
            Assert.Empty(Object.FindObjectsOfType<StampController>());
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheCompassPointsAPathWhoseSymbolsTurnWildBeforeThePayout()
        {
            OpenMachine("Compasses", 4);
            // The compass pays nothing, and the pay table says so.
            System.Collections.Generic.List<string> log = new System.Collections.Generic.List<string>();
            Application.logMessageReceived += (message, stack, type) => log.Add(message);
            Spin(9);
            // Seed 4 lands a compass: its needle points a way across the reels, the two symbols
            // on it glow into wilds, and the lines they complete pay 28.
            Assert.Single(Object.FindObjectsOfType<CompassSymbolAnimationScript>());
            WildSymbolWildPathScript[] wilds = Object.FindObjectsOfType<WildSymbolWildPathScript>();
            Assert.Equal(2, wilds.Length);
            Assert.All(wilds, wild => Assert.True(wild.wildSymbol.activeSelf));
            Assert.Equal("28", Text("WinLabel"));
            Assert.Equal("50,019", Text("BalanceLabel"));
            Spin();
            Assert.DoesNotContain(log, message => message.StartsWith("PAY_TABLE_VALUE_NOT_FOUND"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void AWildPathPassesOverABonusSymbolWithoutChangingIt()
        {
            OpenMachine("Compasses", 3);
            Spin(9);
            // Seed 3's path crosses a bonus symbol: it stays a bonus, and the next spin runs.
            Assert.Contains(Object.FindObjectsOfType<Reel>().SelectMany(reel => reel.symbolList), s => s.sprite.CurrentSprite.name == "Bonus");
            Spin();
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
