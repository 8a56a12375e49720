using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
    /// <summary>
    /// Side experiences, each switched on in a shipped machine of its own (bet 1 on 9 lines), from a
    /// tap on the spin button with Random seeded so that the feature triggers.
    /// </summary>
    public class SideExperiencesTests : SpinTest
    {
        private void Spin()
        {
            Launch.Tap("SpinButton");
            Launch.Wait(8);
            Assert.True(GameObject.Find("SpinButton").GetComponent<tk2dUIItem>().enabled);
        }

        private static string[] Sprites(Reel reel)
        {
            return reel.symbolList.Select(s => s.sprite.CurrentSprite.name).ToArray();
        }

        [Fact]
        public void TheWildDragonTurnsBarsAndBellsIntoDragonWildsThatPayAsWilds()
        {
            OpenMachine("WildDragons", 8);
            Spin();
            // Seed 8 brings the dragon (odds 0.05 in the machine's settings): it turns 6 of the
            // 15 cells into dragon wilds, and the lines they complete pay 35.
            Reel[] reels = Object.FindObjectsOfType<Reel>();
            Assert.Equal(6, reels.Sum(r => Sprites(r).Count(name => name == "ITEM_WILD_DRAGON")));
            Assert.Null(Object.FindObjectOfType<DragonReferenceHolder>());
            Assert.Equal("35", Text("WinLabel"));
            Assert.Equal("50,026", Text("BalanceLabel"));
            // The dragon wilds leave the reels with the next spin.
            Spin();
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void AWildOnAMiddleReelExpandsOverTheWholeReel()
        {
            OpenMachine("ExpandedWilds", 2);
            Spin();
            // Seed 2 lands a wild on a middle reel: the reel turns wild top to bottom and the
            // lines through it pay 18.
            Reel expanded = Object.FindObjectsOfType<Reel>().Single(r => Sprites(r).All(name => name == "Wild"));
            Assert.InRange(expanded.reelNumber, 1, 3);
            Assert.Equal("18", Text("WinLabel"));
            Assert.Equal("50,009", Text("BalanceLabel"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ExpandedWildsStandOnlyOnTheMiddleReelsAndCoverThemWhole()
        {
            // This first screen has wilds off the middle reels: they become the plain NORMAL_8.
            Random.InitState(0);
            OpenMachine("ExpandedWilds", 3);
            Assert.Empty(EngineHost.Exceptions);
            for (int i = 0; i < 40; i++)
            {
                ResultSymbolData[][] grid = spinService.spin(1, 9).resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();
                for (int reel = 0; reel < grid.Length; reel++)
                {
                    int wilds = grid[reel].Count(s => s.symbolIdentifier == (int)OddsData.SYMBOLS.WILD);
                    Assert.True(wilds == 0 || (reel >= 1 && reel <= 3 && wilds == grid[reel].Length));
                }
            }
        }

        [Fact]
        public void APuzzlePieceOnAJewelFliesIntoTheBag()
        {
            OpenMachine("Puzzles", 8);
            PuzzleBag bag = Object.FindObjectOfType<PuzzleBag>();
            // A new player sees the bag open with its instructions.
            Assert.True(bag.puzzleFrame.instructions.activeSelf);
            Spin();
            // Seed 8 places a piece on a jewel: it flies into its place in the frame, the bag
            // closes and the spin pays its lines (13).
            Assert.Equal(1, bag.currentPieces);
            Assert.Single(bag.puzzleFrame.puzzleFrameItems, item => item.itemObject.activeSelf);
            Assert.False(bag.puzzleFrame.gameObject.activeSelf);
            Assert.Equal("13", Text("WinLabel"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheTenthPiecePaysAHundredthOfEverythingBetSinceTheLastPuzzle()
        {
            OpenMachine("Puzzles", 8);
            int spins = 0;
            ISpinResult result;
            do
            {
                result = spinService.spin(1, 9);
                spins++;
            } while (result.sideExperincesWins == 0);
            // 9 coins a spin, of which a hundredth is paid when the puzzle completes.
            Assert.Equal((long)(spins * 9 * 0.01), result.sideExperincesWins);
            Assert.True(spins >= 10);
        }
    }
}
