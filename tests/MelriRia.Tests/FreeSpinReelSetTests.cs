using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
    /// <summary>
    /// Side experiences: the reel set chosen by collected items on the fixed-strip
    /// machine st63679, and constant reels changed during free spins on st62707 (each tag is the opaque key of
    /// a strip set of ConstantReelsDefinitions).
    /// </summary>
    public class FreeSpinReelSetTests : SpinTest
    {
        private static int FullSlots()
        {
            return Object.FindObjectsOfType<tk2dSprite>().Count(s => s.gameObject.name.StartsWith("Collectible") && s.CurrentSprite?.name == "collectible_full");
        }

        [Fact]
        public void InFreeSpinsCollectedItemsFillTheBarAndTheThirdUpgradesItsSymbols()
        {
            OpenMachine("st63679", 19);
            Launch.Tap("SpinButton");
            Launch.Wait(6);
            // Seed 19 lands three scatters (5 free spins); the scatter screen holds them until closed.
            Launch.Tap("CloseButton");
            Launch.Wait(2);
            Assert.Equal("5", Text("FreeSpinsAmount"));
            Assert.Equal(0, FullSlots());
            // Each collected item (st63739, off the first reel) flies to the next slot of the bar; the
            // third reaches the first threshold, which turns the spin's P3 into its upgraded symbol
            // (the player taps the spin button on each free spin).
            for (int i = 0; i < 2; i++)
            {
                Launch.Tap("SpinButton");
                Launch.Wait(6);
            }
            Assert.Equal("1", Text("FreeSpinsAmount"));
            Assert.Equal(3, FullSlots());
            Assert.Contains(Object.FindObjectsOfType<Symbol>(), s => s.sprite.CurrentSprite.name == "P3afs67636");
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void FromTheFirstThresholdTheFreeSpinsDrawTheNextReelSetAndAfterThemTheMachinesOwn()
        {
            OpenMachine("st63679", 5);
            Assert.True(((SpinResult)spinService.spin(1, 9)).hasScatter);
            // Two items on the first free spin and one on the second reach the threshold of 3.
            SpinResult[] free = Enumerable.Range(0, 3).Select(i => (SpinResult)spinService.spin(1, 9)).ToArray();
            Assert.Equal(new[] { 2, 1 }, free.Take(2).Select(r => r.resultSet.actualSymbols.Skip(1).Sum(reel => reel.Count(c => c.itemIdentifier == "st63739"))));
            // The third free spin draws from st60736, whose strips alone hold st60941.
            Assert.Contains(free[2].resultSet.actualSymbols.SelectMany(reel => reel), c => c.itemIdentifier == "st60941");
            while (spinService.getCurrentFreeSpins() > 0)
            {
                spinService.spin(1, 9);
            }
            // The generator puts the machine's own strips back after every spin, so the spins after
            // the free spins draw from them again.
            Assert.Equal(ConstantReelsDefinitions.getConstantReelsDefinitions("st63679"), Field<SymbolsGeneratorConstReel>(spinService, "symbolsGenerator").reelArray);
        }

        [Fact]
        public void AScatterWinDuringFreeSpinsAddsOneSpinSoTheRoundsEnd()
        {
            List<string> retriggers = new List<string>();
            Application.logMessageReceived += (message, stack, type) => { if (message.StartsWith("Analytics Retrigged Scatter")) retriggers.Add(message); };
            OpenMachine("st63679", 5);
            // Seed 5: the second round (10 free spins) lands three scatters again, which add one
            // spin instead of another award (three scatters on a round's last spin still award a
            // new round through the scatter screen); the player taps spin and closes what opens.
            for (int i = 0; i < 16; i++)
            {
                Launch.Tap("SpinButton");
                Launch.Wait(6);
                foreach (string screen in new[] { "CloseButton", "BigWinCloseButton", "LevelUpCloseButton" })
                {
                    if (Launch.Tap(screen)) Launch.Wait(2);
                }
            }
            Assert.NotEmpty(retriggers);
            Assert.Contains(retriggers, line => line.EndsWith("Additonal Amount=1}"));
            Assert.Equal(0, spinService.getCurrentFreeSpins());
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void AFreeSpinRunDrawsFromTheFeatureReelsOfItsAwardAndThenFromTheMachinesOwn()
        {
            OpenMachine("st62707", 96);
            // Seed 96 lands three scatters: the award of 5 picks its feature reels (st62707_feature), which
            // every free spin of the run draws from, though the generator puts the machine's own
            // strips back after each spin.
            Assert.True(((SpinResult)spinService.spin(1, 9)).hasScatter);
            Assert.Equal(5, spinService.getCurrentFreeSpins());
            while (spinService.getCurrentFreeSpins() > 0)
            {
                Assert.True(IsWindow(spinService.spin(1, 9).resultSet, "st62707_feature"));
            }
            Assert.False(IsWindow(spinService.spin(1, 9).resultSet, "st62707_feature"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void AnAwardNoFeatureListsPlaysOnTheFirstFeaturesReelsAndSymbols()
        {
            // Seed 2967 lands four scatters: ten spins, which no feature lists.
            OpenMachine("st62707", 2967);
            spinService.spin(1, 9);
            Assert.Equal(10, spinService.getCurrentFreeSpins());
            int replaced = 0;
            while (spinService.getCurrentFreeSpins() > 0)
            {
                replaced += ReplacedWilds(spinService.spin(1, 9));
            }
            Assert.True(replaced > 0);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void InFreeSpinsTheWildsOfAReelHoldingTwoAreReplacedAndTheRunPlaysOn()
        {
            OpenMachine("st62707", 96);
            // Seed 96 lands three scatters; once the award is closed the five free spins roll by
            // themselves on the feature reels: twice a reel shows two wilds, which become the
            // award's symbol (P3) before the lines pay, and the spins after them play on.
            Launch.Tap("SpinButton");
            Launch.Wait(6);
            Launch.Tap("CloseButton");
            HashSet<ISpinResult> shown = new HashSet<ISpinResult>();
            FieldInfo spinResult = typeof(SpinDirector).GetField("spinResult", BindingFlags.NonPublic | BindingFlags.Instance);
            for (int i = 0; i < 200; i++)
            {
                Launch.Wait(0.25f);
                Launch.Tap("BigWinCloseButton");
                shown.Add((ISpinResult)spinResult.GetValue(Object.FindObjectOfType<SpinDirector>()));
            }
            Assert.Equal(4, shown.Sum(ReplacedWilds));
            Assert.Equal(0, spinService.getCurrentFreeSpins());
            Launch.Tap("SpinButton");
            Launch.Wait(6);
            Assert.Empty(EngineHost.Exceptions);
        }

        /// <summary>The wilds of a result that the feature turned into its symbol (P3, item NORMAL_1).</summary>
        private static int ReplacedWilds(ISpinResult result)
        {
            return result.resultSet.actualSymbolsArray.getResultSymbolsList()
                .Count(cell => cell.itemIdentifier == "NORMAL_1" && cell.sideExperiences.OfType<ConstReelsChangedDuringFreeSpinsSymbolData>().Any());
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)typeof(SpinService).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Whether every reel of the grid shows consecutive entries (wrapping) of the strip set's strip;
        /// a placeholder entry (StringTable.Get(63777)) stands for the symbol drawn into it.
        /// </summary>
        private static bool IsWindow(ResultSet grid, string strips)
        {
            string[][] set = ConstantReelsDefinitions.getConstantReelsDefinitions(strips);
            return grid.actualSymbols.Select((cells, reel) => Enumerable.Range(0, set[reel].Length)
                .Any(offset => cells.Select((cell, row) => set[reel][(offset + row) % set[reel].Length] is string entry && (entry == cell.itemIdentifier || entry == StringTable.Get(63777))).All(match => match))).All(fits => fits);
        }
    }
}
