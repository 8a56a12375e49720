using Example;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
	/// <summary>
	/// The bonus games as the player plays them, each in its own machine (Dragons' settings, whose
	/// seed 16 draws three bonus symbols for a bonus score of 75 times the multiplier 2 at bet 1):
	/// Discus and Skeleton Smash, from the spin that opens them to the bonus win on the balance.
	/// </summary>
	public class BonusGamesTests : SpinTest
	{
		/// <summary>
		/// Spins the machine through its view until its bonus screen shows the instructions.
		/// </summary>
		private void SpinIntoTheBonus(string machine)
		{
			OpenMachine(machine, 16);
			Launch.Tap("SpinButton");
			Launch.Wait(5);
			Assert.True(GameObject.Find("BonusScreen(Clone)/InstructionScreen/Instructions").activeSelf);
		}

		/// <summary>
		/// Closes the bonus win screen and the big-win screens until the spin ends.
		/// </summary>
		private static void CollectTheBonusWin()
		{
			Launch.Tap("BonusWinCloseButton");
			Launch.Wait(2);
			for (int i = 0; i < 10 && !GameObject.Find("LobbyButton").GetComponent<tk2dUIItem>().enabled; i++)
			{
				Launch.Tap("BigWinCloseButton");
				Launch.Wait(8);
			}
		}

		[Fact]
		public void DiscusPaysItsScoreOnceItsLastDiscIsShot()
		{
			SpinIntoTheBonus("Discus");
			Launch.Tap("GoButton");
			int shot = 0;
			for (int i = 0; i < 400 && GameObject.Find("BonusWinCloseButton") == null; i++)
			{
				if (Launch.Tap("Disc(Clone)"))
				{
					shot++;
				}
				Launch.Wait(0.1f);
			}
			// The 75 comes in three discs of 25 (the machine's lowest bonus denomination).
			Assert.Equal(3, shot);
			Assert.Equal("150", Text("BonusWinAmount"));
			CollectTheBonusWin();
			Assert.Equal("175", Text("WinLabel"));
			Assert.Equal("50,166", Text("BalanceLabel"));
			Assert.Empty(EngineHost.Exceptions);
		}
	
		[Fact]
		public void ADiscShotAfterTheLastOneEndsNothingAgainAndTheBonusIsPaidOnce()
		{
			SpinIntoTheBonus("Discus");
			Launch.Tap("GoButton");
			int shot = 0;
			for (int i = 0; i < 400 && shot < 4; i++)
			{
				// Two discs in the air are shot together: the fourth goes right after the last one.
				if (Object.FindObjectsOfType<MelriRia.Bonuses.Discus>().Length == 2)
				{
					Launch.Tap("Disc(Clone)");
					Launch.Tap("Disc(Clone)");
					shot += 2;
				}
				Launch.Wait(0.1f);
			}
			Launch.Wait(1);
			Assert.Equal("75", Text("BonusScreen(Clone)/Score"));
			Launch.Wait(10);
			Assert.Equal("150", Text("BonusWinAmount"));
			CollectTheBonusWin();
			Assert.Equal("50,166", Text("BalanceLabel"));
			Assert.Empty(EngineHost.Exceptions);
		}
	
		[Fact]
		public void SkeletonSmashPaysItsScoreOnceTheSnakeComesOutOfASmashedSkeleton()
		{
			SpinIntoTheBonus("SkeletonSmash");
			Launch.Tap("GoButton");
			for (int i = 0; i < 200 && GameObject.Find("Snake(Clone)") == null; i++)
			{
				// The player hammers every hole; only a skeleton that is up gets smashed.
				Launch.Tap("Hole" + (1 + i % 3));
				Launch.Wait(0.2f);
			}
			// The snake ends the round: the prizes (25, 50 or 75 each) reach the score, which is counted up.
			Launch.Wait(7);
			Assert.Equal("75", Text("BonusScreen(Clone)/Score"));
			Assert.Equal("75", Text("FinalScoreAmount"));
			Launch.Wait(5);
			Assert.Equal("150", Text("BonusWinAmount"));
			CollectTheBonusWin();
			Assert.Equal("175", Text("WinLabel"));
			Assert.Equal("50,166", Text("BalanceLabel"));
			Assert.Empty(EngineHost.Exceptions);
		}
	
		[Fact]
		public void AHammerBlowOnAHoleWhoseSkeletonIsStillDownSmashesNothing()
		{
			SpinIntoTheBonus("SkeletonSmash");
			Launch.Tap("GoButton");
			Launch.Wait(0.35f);
			// The skeletons wait at least 0.3 s before they rise, and scale up from nothing.
			Assert.Equal(0f, Object.FindObjectOfType<MelriRia.Bonuses.SkeletonController>().transform.localScale.y);
			Launch.Tap("Hole1");
			Launch.Tap("Hole2");
			Launch.Tap("Hole3");
			Launch.Wait(5);
			Assert.Equal(3, Object.FindObjectsOfType<MelriRia.Bonuses.SkeletonController>().Length);
			Assert.Equal("0", Text("BonusScreen(Clone)/Score"));
			Assert.Empty(EngineHost.Exceptions);
		}
	}
}
