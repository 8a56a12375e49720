using System.Linq;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
	/// <summary>
	/// The special symbols counted on the grid (scatter, bonus, jackpot, mystery box), the machine
	/// and progressive jackpots and the flying sacks, through the spin service of shipped machines.
	/// </summary>
	public class SpecialWinsTests : SpinTest
	{
		private const int BET = 10;
		private const int LINES = 9;

		private static int Count(ISpinResult result, OddsData.SYMBOLS symbol)
		{
			return result.resultSet.actualSymbols.Sum(reel => reel.Count(cell => cell.symbolIdentifier == (int)symbol));
		}

		private ISpinResult SpinUntil(System.Func<ISpinResult, bool> found)
		{
			ISpinResult result = spinService.spin(BET, LINES);
			for (int i = 0; i < 100 && !found(result); i++)
			{
				result = spinService.spin(BET, LINES);
			}
			Assert.True(found(result));
			return result;
		}

		[Fact]
		public void ScattersGiveFreeSpinsPaidFromTheScatterTableWithStickyWildsAndARetrigger()
		{
			OpenMachine("Dragons", 20);
			Assert.Empty(EngineHost.Exceptions);
			long start = player.getBalance();

			// Three scatters: the SCATTER row gives 5 free spins.
			ISpinResult trigger = spinService.spin(BET, LINES);
			Assert.Equal(3, Count(trigger, OddsData.SYMBOLS.SCATTER));
			Assert.True(trigger.hasScatter);
			Assert.Equal(5, spinService.getCurrentFreeSpins());

			long sequenceWin = trigger.winAmount;
			int retriggers = 0;
			int lineWins = 0;
			ISpinResult previous = trigger;
			while (spinService.hasFollowUpSpin())
			{
				long before = player.getBalance();
				int left = spinService.getCurrentFreeSpins();
				SpinResult free = (SpinResult)spinService.spin(BET, LINES);
				Assert.True(free.isFreeSpin);
				Assert.Equal(before + free.winAmount, player.getBalance());
				// The free-spin odds draw no NORMAL_4; the wilds of the spin before stay put.
				Assert.Equal(0, Count(free, OddsData.SYMBOLS.NORMAL_4));
				for (int reel = 0; reel < 5; reel++)
				{
					for (int row = 0; row < 3; row++)
					{
						if (previous.resultSet.actualSymbols[reel][row].symbolIdentifier == (int)OddsData.SYMBOLS.WILD)
						{
							Assert.Equal((int)OddsData.SYMBOLS.WILD, free.resultSet.actualSymbols[reel][row].symbolIdentifier);
						}
					}
				}
				// Line wins pay from the scatter table (twice the regular pays).
				foreach (WinningSymbolsCombination win in free.lineWinsList)
				{
					SymbolPayData pay = settings.payTableData.scatterData.First(row => row.symbolIdentifier == win.symbolType);
					Assert.Equal(pay.pay[win.winningSymbols.Count - 1] * BET, win.winAmount);
					lineWins++;
				}
				if (free.hasScatter)
				{
					retriggers++;
					Assert.Equal(left - 1 + free.freeSpins, spinService.getCurrentFreeSpins());
				}
				sequenceWin += free.winAmount;
				previous = free;
			}
			Assert.Equal(1, retriggers);
			Assert.True(lineWins > 0);
			Assert.Equal(sequenceWin, spinService.LastWinAmount);
			Assert.Equal(start - BET * LINES + sequenceWin, player.getBalance());

			// The next spin is paid again.
			long paidBefore = player.getBalance();
			ISpinResult paid = spinService.spin(BET, LINES);
			Assert.Equal(paidBefore - BET * LINES + paid.winAmount, player.getBalance());
		}

		[Fact]
		public void BonusSymbolsGiveABonusScorePaidTimesMultiplierTimesBet()
		{
			OpenMachine("Dragons");
			ISpinResult result = SpinUntil(r => r.hasBonus);

			// Three bonus symbols: the BONUS row gives multiplier 2; the score is a whole number
			// of the lowest denomination (25) between 75 and 625.
			Assert.Equal(3, Count(result, OddsData.SYMBOLS.BONUS));
			Assert.Equal(2, result.bonusResult.bonusMultiplier);
			int score = result.bonusResult.bonusScore;
			Assert.InRange(score, 75, 625);
			Assert.Equal(0, score % 25);

			long before = player.getBalance();
			ISpinResult paid = spinService.addBonusToSpinResult(score);
			Assert.Equal((long)score * 2 * BET, paid.bonusResult.bonusWin);
			Assert.Equal(before + score * 2 * BET, player.getBalance());
			// The bonus is paid once.
			spinService.addBonusToSpinResult(score);
			Assert.Equal(before + score * 2 * BET, player.getBalance());
		}
	}
}
