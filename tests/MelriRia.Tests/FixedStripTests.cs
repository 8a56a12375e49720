using System.Linq;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
    /// <summary>
    /// The fixed-strip machine st48147 (its tag is the opaque key of a strip set of ConstantReelsDefinitions).
    /// </summary>
    public class FixedStripTests : SpinTest
    {
        private const string Machine = "st48147";
        private static readonly string[][] Strips = ConstantReelsDefinitions.getConstantReelsDefinitions(Machine);
        private static readonly string Placeholder = StringTable.Get(63777);

        [Fact]
        public void SpinsDrawStripWindowsWithWeightedPlaceholdersAndPayThePayTable()
        {
            OpenMachine(Machine);
            Assert.Empty(EngineHost.Exceptions);
            string[] swaps = ConstantReelsDefinitions.getReelItems(Machine).Append(null).ToArray();
            SpinResult result = null;
            int swapped = 0;
            bool perReel = false;
            for (int spin = 0; spin < 5; spin++)
            {
                long balance = player.getBalance();
                result = (SpinResult)spinService.spin(2, 1);
                Assert.Equal(balance - 2 + result.winAmount, player.getBalance());
                string[][] fits = Enumerable.Range(0, 5).Select(reel => swaps.Where(swap => IsWindow(result, reel, swap)).ToArray()).ToArray();
                Assert.All(fits, Assert.NotEmpty);
                string[][] placed = fits.Where(fit => !fit.Contains(null)).ToArray();
                swapped += placed.Length;
                // Each reel picks its own symbol by the per-reel weights of the spin's variable symbol.
                perReel |= placed.Any(fit => !fit.Intersect(placed[0]).Any());
            }
            Assert.True(swapped > 10 && perReel);

            // One line, the middle row: five S09 (the wild stands in on reel 3) pay the S09 (NORMAL_7) row's 60 per coin.
            Assert.Equal(new[] { "S09", "S09", "wild", "S09", "S09" }, result.resultSet.actualSymbols.Select(reel => reel[1].itemIdentifier));
            Assert.Equal(120, result.winAmount);
        }

        [Fact]
        public void ScattersStartFreeSpinsWhosePlaceholdersHoldOneFreeSpinSymbol()
        {
            OpenMachine(Machine, 12);
            SpinResult paid = (SpinResult)spinService.spin(1, 9);
            Assert.Equal(Enumerable.Repeat("UnityEngine.Texture2D", 3), paid.resultSet.actualSymbols[1].Select(cell => cell.itemIdentifier));
            Assert.True(paid.hasScatter);
            Assert.Equal(15, spinService.getCurrentFreeSpins());

            long balance = player.getBalance();
            SpinResult[] free = { (SpinResult)spinService.spin(1, 9), (SpinResult)spinService.spin(1, 9) };
            Assert.Equal(13, spinService.getCurrentFreeSpins());
            Assert.Equal(balance + free.Sum(result => result.winAmount), player.getBalance());
            // One symbol of the free-spin weights (P4, P5, HighLimitRed, F1) fills every placeholder of both spins.
            Assert.Contains(false, free.SelectMany(result => Enumerable.Range(0, 5).Select(reel => IsWindow(result, reel, null))));
            Assert.Contains(new[] { "P4", "P5", "HighLimitRed", "F1" }, swap => free.All(result => Enumerable.Range(0, 5).All(reel => IsWindow(result, reel, null) || IsWindow(result, reel, swap))));
            Assert.DoesNotContain(new[] { "S09", "S10", "S11", "O5", "wild", "P3" }, swap => free.All(result => Enumerable.Range(0, 5).All(reel => IsWindow(result, reel, null) || IsWindow(result, reel, swap))));
        }

        /// <summary>
        /// Whether the reel shows consecutive entries of its strip (wrapping at the end), its placeholders turned into swap.
        /// </summary>
        private static bool IsWindow(SpinResult result, int reel, string swap)
        {
            string[] strip = Strips[reel];
            ResultSymbolData[] cells = result.resultSet.actualSymbols[reel];
            return Enumerable.Range(0, strip.Length).Any(offset => cells.Select((cell, row) => strip[(offset + row) % strip.Length])
                .Select((entry, row) => entry == cells[row].itemIdentifier || entry == Placeholder && cells[row].itemIdentifier == swap).All(match => match));
        }
    }
}
