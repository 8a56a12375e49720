using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
    /// <summary>
    /// Cascading machines: the first step takes the stake, each winning step's cells collapse and
    /// are refilled on a free follow-up step, every step's win is credited as it comes, and the
    /// last step reports the total, its big win and the score. Grids are written reel by reel, top
    /// row first, as symbol numbers (0 = NORMAL_1 ... 3 = NORMAL_4, 10 = WILD).
    /// </summary>
    public class CascadeTests : SpinTest
    {
        public CascadeTests() : base("SlotBonanza")
        {
        }

        private CascadingSpinResult Spin(int lines, string grid, long win)
        {
            CascadingSpinResult result = (CascadingSpinResult)spinService.spin(1, lines);
            Assert.Equal(grid, string.Join(" ", result.resultSet.actualSymbols.Select(reel => string.Join(",", reel.Select(s => s.symbolIdentifier)))));
            Assert.Equal(win, result.winAmount);
            return result;
        }

        private void AssertStep(CascadingSpinResult step, long balance)
        {
            Assert.True(step.hasCascade && !step.isLastInSequence);
            Assert.Equal(BIG_WIN_TYPE.NONE, step.bigWinType);
            Assert.Equal(0, step.score);
            Assert.Equal(balance, player.getBalance());
        }

        private void AssertLast(CascadingSpinResult last, BIG_WIN_TYPE bigWin, int stake, long balance, long score)
        {
            Assert.True(!last.hasCascade && last.isLastInSequence);
            Assert.Equal(bigWin, last.bigWinType);
            Assert.Equal(stake, last.score);
            Assert.Equal(score + stake, player.getScore());
            Assert.Equal(balance, player.getBalance());
        }

        [Fact]
        public void NormalCascadePaysEveryStepAndTheTotalAtTheEnd()
        {
            OpenMachine("Avalanche", 55);
            Assert.Empty(EngineHost.Exceptions);
            long balance = player.getBalance();
            long score = player.getScore();
            // Line 6 (middle, bottom, bottom) holds three NORMAL_4: pay 3, stake 1 x 9 lines.
            AssertStep(Spin(9, "2,3,1 1,0,3 2,0,3 2,3,2 2,0,2", 3), balance - 9 + 3);
            // Those cells go, the symbols above fall one row and a drawn one tops each reel: line
            // 7 (top, top, middle, bottom, bottom) now holds five NORMAL_3 with a wild: pay 80.
            AssertStep(Spin(9, "2,2,1 10,1,0 0,2,0 2,3,2 2,0,2", 80), balance - 9 + 83);
            // Nothing wins: the sequence ends with the total 83, more than 8 x 9: a big win.
            AssertLast(Spin(9, "1,2,1 2,1,0 0,0,0 1,2,3 1,2,0", 83), BIG_WIN_TYPE.BIG_WIN, 9, balance - 9 + 83, score);
        }

        [Fact]
        public void MatchAnyCascadePaysEachCellOfItsRuns()
        {
            OpenMachine("Crystals", 2);
            Assert.Empty(EngineHost.Exceptions);
            long balance = player.getBalance();
            long score = player.getScore();
            // Top row NORMAL_4, WILD, NORMAL_4 (3 a cell, the wild 0) and bottom row three NORMAL_2
            // (10 a cell): 36, stake 1 x 5 lines.
            AssertStep(Spin(5, "3,2,1 10,0,1 3,2,1", 36), balance - 5 + 36);
            // Both rows go, the middle row falls to the bottom: reel 1 all NORMAL_1 (20 a cell)
            // and reel 2 all NORMAL_3 (5 a cell): 75.
            AssertStep(Spin(5, "0,3,2 0,0,0 2,2,2", 75), balance - 5 + 111);
            AssertLast(Spin(5, "0,3,2 1,3,1 3,0,0", 111), BIG_WIN_TYPE.MEGA_WIN, 5, balance - 5 + 111, score);
        }

        [Fact]
        public void BurstingCascadeExplodesFromTheMiddleOfEachWin()
        {
            OpenMachine("Bubbles", 59);
            Assert.Empty(EngineHost.Exceptions);
            long balance = player.getBalance();
            long score = player.getScore();
            // Line 8 (bottom, bottom, middle, top) holds four NORMAL_1: pay 80.
            AssertStep(Spin(9, "2,0,0 1,3,0 1,0,1 0,3,2 1,1,1", 80), balance - 9 + 80);
            CascadingSpinResult last = Spin(9, "3,2,0 3,1,3 2,1,1 1,3,2 1,1,1", 80);
            AssertLast(last, BIG_WIN_TYPE.BIG_WIN, 9, balance - 9 + 80, score);
            BurstingResultData burst = (BurstingResultData)last.resultSet.GetSideExperiencesResultData().Single();
            Assert.Equal(new[] { new Vector2(0, 2), new Vector2(1, 2), new Vector2(2, 1), new Vector2(3, 0) }, burst.symbolsToCascade);
            Assert.Equal(new[] { new Vector2(2, 1) }, burst.mainExplosions);
        }

        [Fact]
        public void CollapseDropsTheSymbolsAboveIntoTheWinningCells()
        {
            ResultSymbolData[][] grid = Enumerable.Range(0, 2).Select(reel => Enumerable.Range(0, 4).Select(row => new ResultSymbolData("S" + reel + row, row)).ToArray()).ToArray();
            List<WinningSymbolsCombination> wins = new List<WinningSymbolsCombination>
            {
                new WinningSymbolsCombination(0, new List<Vector2> { new Vector2(0, 1), new Vector2(0, 3) }, 5, OddsData.SYMBOLS.NORMAL_2),
                new WinningSymbolsCombination(1, new List<Vector2> { new Vector2(0, 3), new Vector2(1, 3) }, 5, OddsData.SYMBOLS.NORMAL_4),
            };
            ResultSymbolData[][] collapsed = new CascadingLogic().collapseResultSet(grid, wins);
            // Reel 0 loses rows 1 and 3 (row 3 won twice): rows 0 and 2 fall to the bottom.
            Assert.Equal(new[] { null, null, grid[0][0], grid[0][2] }, collapsed[0]);
            Assert.Equal(new[] { null, grid[1][0], grid[1][1], grid[1][2] }, collapsed[1]);
        }
    }
}
