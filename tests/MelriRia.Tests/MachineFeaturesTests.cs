using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
	/// <summary>
	/// The machine features as the player sees them, on Turbo Slots machines opened from the lobby
	/// (bet 1 on 9 lines) with Random seeded so that the feature triggers: free spins, the bonus
	/// game, the machine jackpot, the mystery box and the flying sack.
	/// </summary>
	public class MachineFeaturesTests : GameTest
	{
		private void OpenMachine(string machine, int seed)
		{
			Launch.Wait(2);
			Launch.Tap(machine);
			Launch.Wait(2);
			Random.InitState(seed);
		}

		/// <summary>
		/// Closes the big-win screens that the wins open until the spin ends (the lobby button comes back).
		/// </summary>
		private static void CloseBigWinsUntilTheSpinEnds()
		{
			for (int i = 0; i < 10 && !GameObject.Find("LobbyButton").GetComponent<tk2dUIItem>().enabled; i++)
			{
				Launch.Tap("BigWinCloseButton");
				Launch.Wait(8);
			}
			Assert.True(GameObject.Find("LobbyButton").GetComponent<tk2dUIItem>().enabled);
		}

		[Fact]
		public void ThreeScattersShowTheFreeSpinsScreenAndTheFreeSpinsRunByThemselvesUntilTheyEnd()
		{
			// Seed 20 draws three scatters on Dragons: 5 free spins.
			OpenMachine("Dragons", 20);
			Launch.Tap("SpinButton");
			Launch.Wait(6);
			Assert.Equal("5", Text("ScatterSummaryScreen(Clone)/FreeSpins"));
			Assert.Equal("49,991", Text("BalanceLabel"));

			Launch.Tap("CloseButton");
			Launch.Wait(1);
			Assert.Equal("5", Text("FreeSpinsAmount"));
			Launch.Wait(2);
			// The first free spin is under way.
			Assert.Equal("4", Text("FreeSpinsAmount"));
			CloseBigWinsUntilTheSpinEnds();
			// The free spins won 240 + 640 + 2,240 + 2,060 on the scatter pay table, at no stake.
			Assert.Equal("5,180", Text("WinLabel"));
			Assert.Equal("55,171", Text("BalanceLabel"));
			Assert.Null(GameObject.Find("FreeSpinsAmount"));
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void BonusSymbolsOpenTheGoldenGobletGameWhoseScoreIsPaidOnTheBonusWinScreen()
		{
			// Seed 16 draws three bonus symbols on Dragons (and a line win of 25).
			OpenMachine("Dragons", 16);
			Launch.Tap("SpinButton");
			Launch.Wait(5);
			Assert.True(GameObject.Find("BonusScreen(Clone)/Instructions").activeSelf);

			Launch.Tap("GoButton");
			for (int i = 0; i < 60 && GameObject.Find("BonusWinCloseButton") == null; i++)
			{
				Launch.Tap("Goblet" + (1 + i % 3));
				Launch.Wait(2);
			}
			// The bonus score 75 times the multiplier 2 times the bet 1.
			Assert.Equal("150", Text("BonusWinAmount"));
			Assert.Null(GameObject.Find("BonusScreen(Clone)"));

			Launch.Tap("BonusWinCloseButton");
			Launch.Wait(2);
			Assert.Equal("175", Text("WinLabel"));
			CloseBigWinsUntilTheSpinEnds();
			Assert.Equal("50,166", Text("BalanceLabel"));
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void JackpotSymbolsShowTheJackpotWinAndTheJackpotBarStartsAgainFromItsInitialValue()
		{
			// Seed 5 draws three jackpot symbols on Pharaohs, whose jackpot rose by 10 a second.
			OpenMachine("Pharaohs", 5);
			Assert.Equal("100,020", Text("JackpotLabel"));
			Launch.Tap("SpinButton");
			Launch.Wait(5);
			Assert.Equal("100,020", Text("JackpotWinScreen(Clone)/WinAmount"));
			Assert.Equal("100,010", Text("JackpotLabel"));

			Launch.Wait(5);
			Launch.Tap("CloseButton");
			Launch.Wait(1);
			Assert.Null(GameObject.Find("JackpotWinScreen(Clone)"));
			Assert.Equal("100,025", Text("WinLabel"));
			CloseBigWinsUntilTheSpinEnds();
			Assert.Equal("150,016", Text("BalanceLabel"));
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void AMysteryBoxWinShowsItsScreenAndClosingItEndsTheSpin()
		{
			// Seed 4 on Oracle draws a mystery box of 30,000 and no line win.
			OpenMachine("Oracle", 4);
			Launch.Tap("SpinButton");
			Launch.Wait(6);
			Assert.Equal("30,000", Text("MysteryBoxWinScreen(Clone)/WinAmount"));
			Assert.Equal("49,991", Text("BalanceLabel"));

			Launch.Tap("CloseButton");
			Launch.Wait(3);
			Assert.Null(Object.FindObjectOfType<MysteryBoxWinScreen>());
			Assert.Equal("30,000", Text("WinLabel"));
			CloseBigWinsUntilTheSpinEnds();
			Assert.Equal("79,991", Text("BalanceLabel"));
			Assert.Empty(EngineHost.Exceptions);
		}

		/// <summary>
		/// Farmers draws a sack once two spins have passed since the last one: two spins, then seed
		/// 0 draws a flying sack of 8 stakes.
		/// </summary>
		private void SpinAFlyingSack()
		{
			OpenMachine("Farmers", 1);
			for (int i = 0; i < 2; i++)
			{
				Launch.Tap("SpinButton");
				Launch.Wait(6);
			}
			Random.InitState(0);
			Launch.Tap("SpinButton");
			Launch.Wait(2);
			Assert.Equal("72", Text("FlyingSackSmall(Clone)/Sack/SackAmount"));
		}

		[Fact]
		public void AFlyingSackCaughtWithATapIsCredited()
		{
			SpinAFlyingSack();
			long balance = long.Parse(Text("BalanceLabel").Replace(",", ""));
			Launch.Tap("Sack");
			Launch.Wait(3);
			Assert.Null(GameObject.Find("FlyingSackSmall(Clone)"));
			Assert.Equal("72", Text("WinLabel"));
			CloseBigWinsUntilTheSpinEnds();
			Assert.Equal(Tools.getNumericFormatString(balance + 72), Text("BalanceLabel"));
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void AFlyingSackLeftToFlyAwayPaysNothing()
		{
			SpinAFlyingSack();
			long balance = long.Parse(Text("BalanceLabel").Replace(",", ""));
			Launch.Wait(6);
			Assert.Null(GameObject.Find("FlyingSackSmall(Clone)"));
			Assert.Equal("0", Text("WinLabel"));
			Assert.Equal(Tools.getNumericFormatString(balance), Text("BalanceLabel"));
			Assert.Empty(EngineHost.Exceptions);
		}
	}

	/// <summary>
	/// Panda Slots' progressive jackpots on Bamboo, opened from the lobby's second page.
	/// </summary>
	public class ProgressiveJackpotFeatureTests : GameTest
	{
		public ProgressiveJackpotFeatureTests() : base("PandaSlots")
		{
		}

		[Fact]
		public void TheTierPickerSetsTheBetAndJackpotSymbolsPayTheBronzeTierWhichStartsAgain()
		{
			Launch.Wait(2);
			foreach (string button in new[] { "NextPageButton", "BambooButton" })
			{
				Launch.Tap(button);
				Launch.Wait(1);
			}
			Assert.Equal("50,000", Text("ProgressiveJackpotScreen(Clone)/BronzeAmount"));
			Launch.Tap("BronzeButton");
			Launch.Wait(1);
			Assert.Null(GameObject.Find("ProgressiveJackpotScreen(Clone)"));
			Assert.Equal("1", Text("BetLabel"));

			// Seed 5 draws three jackpot symbols and a line win of 5: bronze, which rose to 50,005,
			// is paid and reset.
			Random.InitState(5);
			Launch.Tap("SpinButton");
			Launch.Wait(5);
			Assert.Equal("50,005", Text("JackpotWinScreen(Clone)/WinAmount"));
			Assert.Equal("50,000", Text("BronzeAmount"));
			Assert.Equal("200,030", Text("SilverAmount"));

			Launch.Wait(5);
			Launch.Tap("CloseButton");
			Launch.Wait(2);
			Launch.Tap("BigWinCloseButton");
			Launch.Wait(3);
			Assert.Equal("50,010", Text("WinLabel"));
			Assert.Equal("100,001", Text("BalanceLabel"));
			Assert.Empty(EngineHost.Exceptions);
		}
	}

	/// <summary>
	/// Gamble on the Gamble machine (Wolves with ENABLE_GAMBLE), opened as the lobby opens it: seed
	/// 32 wins 80 at bet 1 on 9 lines; the gamble screen's slider starts on the second of its four
	/// slices, even odds, paying the stake times 0.97 / 0.5.
	/// </summary>
	public class GambleFeatureTests : SpinTest
	{
		private void OpenTheGambleScreen()
		{
			OpenMachine("Gamble", 32);
			Assert.Null(GameObject.Find("GambleButton"));
			// The big win's close logs the fifth rated event: its rate screen, queued during the
			// spin, opens when the spin ends; the gamble screen, asked for between spins, at once.
			for (int i = 0; i < 4; i++) UniRate.Instance.LogEvent(true);
			Launch.Tap("SpinButton");
			Launch.Wait(4);
			Launch.Tap("BigWinCloseButton");
			Launch.Wait(3);
			Assert.True(Launch.Tap("RateCloseButton"));
			Launch.Wait(1);
			Launch.Tap("GambleButton");
			Launch.Wait(2);
			// The rules show the first time.
			Launch.Tap("InfoContinueButton");
			Launch.Wait(1);
			Assert.Equal("80", Text("RiskedAmount"));
			Assert.Equal("155", Text("PotentialWinAmount"));
		}

		[Fact]
		public void AWinGambledOnTheWheelAndWonIsCollectedIntoTheWinAndTheBalance()
		{
			OpenTheGambleScreen();
			Random.InitState(1);
			Launch.Tap("GambleSpinButton");
			Launch.Wait(14);
			Assert.Equal("155", Text("GambleWinAmount"));

			Launch.Tap("CollectButton");
			Launch.Wait(2);
			Assert.Null(GameObject.Find("GambleScreen(Clone)"));
			Assert.Equal("155", Text("WinLabel"));
			Assert.Equal("50,146", Text("BalanceLabel"));
			Assert.Equal(50146, player.getBalance());
			// The win is gambled: it is not offered again.
			Assert.Null(GameObject.Find("GambleButton"));
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void AStopPressedMidSpinStillLandsTheWheelOnTheChosenSlice()
		{
			OpenTheGambleScreen();
			Random.InitState(1);
			Launch.Tap("GambleSpinButton");
			Launch.Wait(3);
			Launch.Tap("GambleSpinButton");
			Launch.Wait(0.1f);
			PandaGambleScreen screen = Object.FindObjectOfType<PandaGambleScreen>();
			float chosen = (float)typeof(PandaGambleScreen).GetField("chosenEndRotation", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(screen);
			float settle = (float)typeof(PandaGambleScreen).GetField("randomWheelSpinAngle", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(screen);
			Launch.Wait(5);
			Assert.Equal(Mathf.Repeat(settle - chosen, 360), Mathf.Repeat(screen.wheel.transform.eulerAngles.z, 360), 1);
			Launch.Wait(4);
			Assert.Equal("155", Text("GambleWinAmount"));
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void ASwipeAcrossTheSliderMovesItToTheNextSliceAndTheOddsFollow()
		{
			OpenTheGambleScreen();
			Assert.True(Launch.Swipe("Slider/SliderButton"));
			Launch.Wait(1);
			Assert.Equal("103", Text("PotentialWinAmount"));
		}

		[Fact]
		public void ALostGambleKeepsOnlyThePartOfTheWinThatWasNotRisked()
		{
			OpenTheGambleScreen();
			// Down by a fifth of the win: 64 risked, 16 kept.
			Launch.Tap("DecreaseBetButton");
			Assert.Equal("64", Text("RiskedAmount"));
			Assert.Equal("124", Text("PotentialWinAmount"));
			Random.InitState(2);
			Launch.Tap("GambleSpinButton");
			Launch.Wait(14);
			Assert.Null(GameObject.Find("GambleScreen(Clone)"));
			Assert.Equal("16", Text("WinLabel"));
			Assert.Equal("50,007", Text("BalanceLabel"));
			Assert.Null(GameObject.Find("GambleButton"));
			Assert.Empty(EngineHost.Exceptions);
		}
	}

	/// <summary>
	/// The Jackpot machine: Pharaohs whose jackpot needs a bet of 2 or more.
	/// </summary>
	public class JackpotEligibilityTests : SpinTest
	{
		[Fact]
		public void BelowTheEligibleBetTheJackpotBarSaysSoAndJackpotSymbolsPayNoJackpot()
		{
			OpenMachine("Jackpot", 5);
			JackpotBarGUI bar = Object.FindObjectOfType<JackpotBarGUI>();
			Assert.False(bar.IsEligible);
			Assert.True(bar.notEligibleBanner.activeSelf);
			Assert.False(bar.eligibleBanner.activeSelf);

			// Seed 5 draws three jackpot symbols, grey at bet 1, and a line win of 5: the jackpot is
			// not won and its pool keeps rising.
			long pool = new MachineData("Jackpot").Jackpot;
			Launch.Tap("SpinButton");
			Launch.Wait(5);
			string[] symbols = Object.FindObjectsOfType<Symbol>().Select(symbol => symbol.spriteName).ToArray();
			Assert.Contains("Jackpot_grey", symbols);
			Assert.DoesNotContain("Jackpot", symbols);
			Assert.Null(GameObject.Find("JackpotWinScreen(Clone)"));
			Assert.True(new MachineData("Jackpot").Jackpot > pool);
			Assert.Equal("5", Text("WinLabel"));
			Assert.Empty(EngineHost.Exceptions);
		}
	}
}
