using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
	/// <summary>
	/// Cut the Rope (machine Ropes) and Lucky Rainbows (machine Rainbows), each played from the
	/// spin that launches it (seed 16 draws three bonus symbols, score 75, multiplier 2, bet 1) to
	/// the bonus win added to the balance; then the pieces of other bonus games, each in a view.
	/// </summary>
	public class BonusGames2Tests : SpinTest
	{
		private static void SpinIntoTheBonus()
		{
			Launch.Tap("SpinButton");
			Launch.Wait(5);
			Assert.NotNull(GameObject.Find("BonusScreen(Clone)"));
		}

		private static void WaitForTheBonusWin()
		{
			for (int i = 0; i < 60 && GameObject.Find("BonusWinCloseButton") == null; i++)
			{
				Launch.Wait(1);
			}
			Assert.Null(GameObject.Find("BonusScreen(Clone)"));
		}

		private void CloseTheBonusWinAndCheckThePayment()
		{
			// The bonus score 75 times the multiplier 2 times the bet 1, beside the line win of 25.
			Assert.Equal("150", Text("BonusWinAmount"));
			Launch.Tap("BonusWinCloseButton");
			Launch.Wait(2);
			Assert.Equal("175", Text("WinLabel"));
			for (int i = 0; i < 10 && !GameObject.Find("LobbyButton").GetComponent<tk2dUIItem>().enabled; i++)
			{
				Launch.Tap("BigWinCloseButton");
				Launch.Wait(8);
			}
			Assert.Equal("50,166", Text("BalanceLabel"));
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void CuttingARopeDropsItsChestWhichShowsTheBonusScoreThatIsPaid()
		{
			OpenMachine("Ropes", 16);
			SpinIntoTheBonus();
			Assert.Null(GameObject.Find("Chests/Chest2/Coins"));

			Assert.True(Launch.Swipe("Rope2"));
			Launch.Wait(3.5f);
			Assert.Null(GameObject.Find("Chests/Chest2/Rope2"));
			Assert.NotNull(GameObject.Find("Chests/Chest2/Coins"));
			Assert.Equal("75", Text("ChestWinAmount"));
			WaitForTheBonusWin();
			CloseTheBonusWinAndCheckThePayment();
		}

		[Fact]
		public void ASwipeCutsOnlyTheRopeItCrossesAboveTheChests()
		{
			OpenMachine("Ropes", 16);
			SpinIntoTheBonus();
			Camera camera = Camera.main;
			Vector3 rope1 = GameObject.Find("Chests/Chest1/Rope1").transform.position;
			Vector3 chest1 = GameObject.Find("Chests/Chest1/ChestBox").transform.position;

			// Below the chests, across the first rope's line: nothing is cut.
			Swipe(camera.WorldToScreenPoint(chest1 + new Vector3(-60, -40, 0)), camera.WorldToScreenPoint(chest1 + new Vector3(60, -40, 0)));
			Launch.Wait(2);
			Assert.NotNull(GameObject.Find("Chests/Chest1/Rope1"));

			// Across the first rope, right to left.
			Swipe(camera.WorldToScreenPoint(rope1 + new Vector3(60, 0, 0)), camera.WorldToScreenPoint(rope1 + new Vector3(-60, 0, 0)));
			Launch.Wait(2);
			Assert.Null(GameObject.Find("Chests/Chest1/Rope1"));
			Assert.NotNull(GameObject.Find("Chests/Chest2/Rope2"));
			Assert.NotNull(GameObject.Find("Chests/Chest3/Rope3"));
			WaitForTheBonusWin();
			Assert.Equal("150", Text("BonusWinAmount"));
			Assert.Empty(EngineHost.Exceptions);
		}

		private static void Swipe(Vector3 from, Vector3 to)
		{
			EngineHost.PressMouse(from);
			EngineHost.Frame();
			EngineHost.MoveMouse(to);
			EngineHost.Frame();
			EngineHost.ReleaseMouse(to);
			EngineHost.Frame();
		}

		[Fact]
		public void CoinsCaughtInThePotUnderThePickedRainbowAddUpToTheBonusScoreThatIsPaid()
		{
			OpenMachine("Rainbows", 16);
			SpinIntoTheBonus();
			Assert.Null(GameObject.Find("ScoreBar"));

			Assert.True(Launch.Tap("Rainbow1"));
			Launch.Wait(1);
			Assert.Equal(GameObject.Find("PotPlaceholders/Placeholder1").transform.position, GameObject.Find("Pot").transform.position);
			Launch.Wait(4);
			// Three coins of 25, one a second; the next catch ends the game with the leprechaun.
			Assert.Equal("75", Text("CoinScoreAmount"));
			Assert.NotNull(GameObject.Find("LuckyRainbowsLeprechaun(Clone)"));
			WaitForTheBonusWin();
			CloseTheBonusWinAndCheckThePayment();
		}

		[Fact]
		public void AnotherRainbowMovesThePotAndCatchesAfterTheGameEndDoNotEndItAgain()
		{
			OpenMachine("Rainbows", 16);
			SpinIntoTheBonus();
			Launch.Tap("Rainbow1");
			Launch.Wait(1.5f);
			Launch.Tap("Rainbow4");
			Assert.Equal(GameObject.Find("PotPlaceholders/Placeholder4").transform.position, GameObject.Find("Pot").transform.position);
			Launch.Wait(2);
			// The game ended on the fourth catch; the pot keeps catching the last rainbow's coins.
			Assert.Equal("75", Text("CoinScoreAmount"));
			Launch.Wait(2);
			Assert.Single(EngineHost.AllGameObjects().Where(g => g.name == "LuckyRainbowsLeprechaun(Clone)"));
			WaitForTheBonusWin();
			Assert.Equal("150", Text("BonusWinAmount"));
			Assert.Empty(EngineHost.Exceptions);
		}
	}
}
