using System.Collections;
using System.Linq;
using System.Reflection;
using Example;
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

		[Fact]
		public void JackpotSymbolsPayTheMachineJackpot()
		{
			OpenMachine("Pharaohs");
			Assert.Empty(EngineHost.Exceptions);
			long jackpot = new MachineData("Pharaohs").Jackpot;
			Assert.True(jackpot >= 100000);
			ISpinResult result = SpinUntil(r => r.hasJackpot);

			// The JACKPOT row's value for the count, halved, multiplies the jackpot: 2 for three.
			int count = Count(result, OddsData.SYMBOLS.JACKPOT);
			int modifier = settings.payTableData.data.First(row => row.symbolIdentifier == OddsData.SYMBOLS.JACKPOT).pay[count - 1];
			Assert.Equal((long)(jackpot * (modifier / 2f)), result.jackpotWin);
			Assert.Equal(eJackpotType.REGULAR, result.jackpotType);
			Assert.Equal(result.jackpotWin + result.lineWinAmount, result.winAmount);

			// Shown, the jackpot goes back to its initial 100000.
			ShowJackpotWin(result);
			Assert.Equal(Tools.getNumericFormatString(result.jackpotWin), Text("WinAmount"));
			Assert.Equal(100000, new MachineData("Pharaohs").Jackpot);
		}

		/// <summary>
		/// Runs the machine's jackpot display for the win, as the machine view raises it, until its
		/// screen shows.
		/// </summary>
		private void ShowJackpotWin(ISpinResult result)
		{
			Machine machine = Object.FindObjectOfType<Machine>();
			MethodInfo display = typeof(Machine).GetMethod("DisplayJackpotWin", BindingFlags.NonPublic | BindingFlags.Instance);
			machine.StartCoroutine((IEnumerator)display.Invoke(machine, new object[] { new JackpotWin(result.jackpotWin, result.jackpotType) }));
			Launch.Wait(2.1f);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void MysteryBoxesPayTheStakeTimesAMysteryMultiplierTimesTheirValue()
		{
			OpenMachine("Oracle");
			Assert.Empty(EngineHost.Exceptions);
			long before = 0;
			ISpinResult result = null;
			for (int i = 0; i < 100 && (result == null || !result.hasMysteryBox); i++)
			{
				before = player.getBalance();
				result = spinService.spin(100, LINES);
			}
			Assert.True(result.hasMysteryBox);

			// The MYSTERY_BOX row gives the value for the count; the stake (900) is multiplied by
			// 10, 15 or 20 and by it (never under 30000).
			int count = Count(result, OddsData.SYMBOLS.MYSTERY_BOX);
			int value = settings.payTableData.data.First(row => row.symbolIdentifier == OddsData.SYMBOLS.MYSTERY_BOX).pay[count - 1];
			Assert.Contains(result.mysteryBoxWin, new long[] { 900 * 10 * value, 900 * 15 * value, 900 * 20 * value });
			Assert.Equal(result.mysteryBoxWin + result.lineWinAmount, result.winAmount);
			Assert.Equal(before - 900 + result.winAmount, player.getBalance());
		}

		[Fact]
		public void FlyingAndDiamondSacksPayTheStakeTimesTheirOddsWhenCaught()
		{
			OpenMachine("Farmers");
			Assert.Empty(EngineHost.Exceptions);

			// A flying sack is worth 4 to 8 stakes: caught, it goes to the balance and the win.
			ISpinResult small = SpinUntil(r => r.sackWinType == SackWinType.SMALL);
			Assert.Equal(0, small.flyingSackWinAmount % (BET * LINES));
			Assert.InRange(small.flyingSackWinAmount / (BET * LINES), 4, 8);
			long before = player.getBalance();
			long lastWin = spinService.LastWinAmount;
			ISpinResult caught = spinService.addFlyingSackToSpinResult(true, small.flyingSackWinAmount);
			Assert.Equal(before + small.flyingSackWinAmount, player.getBalance());
			Assert.Equal(lastWin + small.flyingSackWinAmount, spinService.LastWinAmount);
			Assert.Equal(SackWinType.NONE, caught.sackWinType);

			// A diamond sack is worth 30 to 60 stakes; missed, it pays nothing.
			ISpinResult big = SpinUntil(r => r.sackWinType == SackWinType.BIG);
			Assert.InRange(big.flyingSackWinAmount / (BET * LINES), 30, 60);
			before = player.getBalance();
			spinService.addFlyingSackToSpinResult(false, big.flyingSackWinAmount);
			Assert.Equal(before, player.getBalance());
		}

		[Fact]
		public void TheThreeTwoOneSackMachineDrawsItsOwnOddsOnEachReel()
		{
			OpenMachine("58-macenglishkentuckyada_mv");
			Assert.Empty(EngineHost.Exceptions);
			Assert.True(settings.ENABLE_FLYING_SACK);

			// Its reels weigh NORMAL_1 at 15, 10, 5, 15 and 50 (of 454, 379, 441, 384 and 484),
			// where other machines weigh it alike on every reel.
			int[] normal1 = new int[5];
			for (int i = 0; i < 600; i++)
			{
				ResultSet grid = spinService.getResultSet(5, 3);
				for (int reel = 0; reel < 5; reel++)
				{
					normal1[reel] += grid.actualSymbols[reel].Count(cell => cell.symbolIdentifier == (int)OddsData.SYMBOLS.NORMAL_1);
				}
			}
			Assert.True(normal1[4] > 3 * normal1[2]);
			Assert.True(normal1[0] > normal1[2]);
			Assert.True(normal1[4] > 2 * normal1[1]);
		}
	}

	/// <summary>
	/// Panda Slots' bronze, silver and gold jackpots on its Bamboo machine.
	/// </summary>
	public class ProgressiveJackpotTests : SpinTest
	{
		public ProgressiveJackpotTests() : base("PandaSlots")
		{
		}

		[Fact]
		public void JackpotSymbolsPayTheHighestTierTheBetAndCountReachAndResetIt()
		{
			OpenMachine("Bamboo");
			Assert.Empty(EngineHost.Exceptions);
			// The tiers rise by 5, 10 and 20 every 2 seconds from 50000, 200000 and 1000000.
			Launch.Wait(4.5f);
			Assert.Equal(50010, player.BronzeJackpot);
			Assert.Equal(200020, player.SilverJackpot);

			// Three jackpot symbols at a bet of 10 reach bronze only (silver needs four).
			ISpinResult result = spinService.spin(10, 9);
			for (int i = 0; i < 100 && !result.hasJackpot; i++)
			{
				result = spinService.spin(10, 9);
			}
			Assert.Equal(3, result.resultSet.actualSymbols.Sum(reel => reel.Count(cell => cell.symbolIdentifier == (int)OddsData.SYMBOLS.JACKPOT)));
			Assert.Equal(eJackpotType.BRONZE, result.jackpotType);
			Assert.Equal(50010, result.jackpotWin);

			Machine machine = Object.FindObjectOfType<Machine>();
			MethodInfo display = typeof(Machine).GetMethod("DisplayJackpotWin", BindingFlags.NonPublic | BindingFlags.Instance);
			machine.StartCoroutine((IEnumerator)display.Invoke(machine, new object[] { new JackpotWin(result.jackpotWin, result.jackpotType) }));
			Launch.Wait(2.1f);
			Assert.Empty(EngineHost.Exceptions);
			Assert.InRange(player.BronzeJackpot, 50000, 50005);
			Assert.True(player.SilverJackpot > 200020);
		}
	}
}
