/*
 * Plays the Ropes and Rainbows bonus games through real input, from the seeded spin that opens
 * them to the bonus win in the balance, then places other bonus pieces on their own from Resources
 * and drives them with taps, mouse swipes, touches or direct position changes. The bonus tests run
 * in a fixed order: OpenMachine seeds Random, SpinIntoTheBonus spins, the game is played,
 * WaitForTheBonusWin polls for the end, and CloseTheBonusWinAndCheckThePayment checks the payout.
 * The piece tests need no machine; they wait one second and then instantiate a prefab.
 */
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
	public class RopesRainbowsAndBonusPiecesTests : SpinTest
	{
		/// <summary>
		/// Depends on the seed that OpenMachine set just before. The assertion fails at once if the
		/// spin draws no bonus, so the game steps never run against the wrong screen.
		/// </summary>
		private static void SpinIntoTheBonus()
		{
			Launch.Tap("SpinButton");
			Launch.Wait(5);
			Assert.NotNull(GameObject.Find("BonusScreen(Clone)"));
		}

		/// <summary>
		/// Polls once a second, at most 60 times, so a bonus game that never ends fails on the
		/// assertion instead of stalling the test.
		/// </summary>
		private static void WaitForTheBonusWin()
		{
			for (int i = 0; i < 60 && GameObject.Find("BonusWinCloseButton") == null; i++)
			{
				Launch.Wait(1);
			}
			Assert.Null(GameObject.Find("BonusScreen(Clone)"));
		}

		/// <summary>
		/// The win label and balance are checked after the bonus win screen closes. The balance is
		/// 50,000 - 9 + 175 = 50,166.
		/// </summary>
		private void CloseTheBonusWinAndCheckThePayment()
		{
			// The bonus score 75 times the multiplier 2 times the bet 1, beside the line win of 25.
			Assert.Equal("150", Text("BonusWinAmount"));
			Launch.Tap("BonusWinCloseButton");
			Launch.Wait(2);
			Assert.Equal("175", Text("WinLabel"));
			// Closes big-win screens until the lobby button is enabled again, at most 10 times.
			// There is no assertion on the button afterwards, so a spin still running shows up as
			// a wrong balance.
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
			// Chest 2 has no coins until its rope is cut.
			Assert.Null(GameObject.Find("Chests/Chest2/Coins"));

			Assert.True(Launch.Swipe("Rope2"));
			// 3.5 s lets the chest fall and open.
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
			// World positions are turned into screen points with the main camera, so the offsets
			// below are in world units.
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

		/// <summary>
		/// Press, move and release each get their own frame, so the game sees them as separate
		/// steps of a drag.
		/// </summary>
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
			// The instructions are faded out fully after the pick.
			Assert.Equal(0f, GameObject.Find("RainbowInstructions").GetComponent<tk2dTextMesh>().color.a);
			// The pot jumps to the placeholder with the picked rainbow's number.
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
			// Tapped 1.5 s in, while the game is still running, so this checks a move made
			// mid-game.
			Launch.Tap("Rainbow4");
			Assert.Equal(GameObject.Find("PotPlaceholders/Placeholder4").transform.position, GameObject.Find("Pot").transform.position);
			Launch.Wait(2);
			// The game ended on the fourth catch; the pot keeps catching the last rainbow's coins.
			Assert.Equal("75", Text("CoinScoreAmount"));
			Launch.Wait(2);
			// Only one leprechaun exists, so the catches after the end did not end the game a
			// second time.
			Assert.Single(EngineHost.AllGameObjects().Where(g => g.name == "LuckyRainbowsLeprechaun(Clone)"));
			WaitForTheBonusWin();
			Assert.Equal("150", Text("BonusWinAmount"));
			Assert.Empty(EngineHost.Exceptions);
		}

		/// <summary>
		/// Instantiates the named prefab outside any machine and runs 0.1 s of frames so it is set
		/// up before the test uses it.
		/// </summary>
		private static GameObject Place(string view)
		{
			GameObject placed = (GameObject)Object.Instantiate(Resources.Load(view));
			Launch.Wait(0.1f);
			return placed;
		}

		[Fact]
		public void APickedCloudDisablesItsRowShowsItsAmountAndItsSelection()
		{
			Launch.Wait(1);
			CloudRow row = Place("CloudRow").GetComponent<CloudRow>();
			CloudRow picked = null;
			// Records the row handed to the callback, to check it is the row that was tapped.
			row.onCloudSelect = r => picked = r;

			Assert.True(Launch.Tap("Cloud2"));
			Assert.Same(row, picked);
			Assert.Equal("Cloud2", row.GetSelectedCloud().name);
			Assert.DoesNotContain("Cloud", Launch.Show());
			row.Display(250);
			row.ShowSelected(true);
			Assert.Equal("250", Text("CloudWin2"));
			Assert.Null(GameObject.Find("CloudWin1"));
			Assert.NotNull(GameObject.Find("Selected2"));
			Assert.Null(GameObject.Find("Selected1"));

			// Enable makes all three clouds tappable again after the pick disabled them.
			row.Enable();
			Assert.Contains("Cloud1, Cloud2, Cloud3", Launch.Show());
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void ATappedCookieCracksOpenOnItsPrizeAndTurnsVipBeforeItCanBeTappedAgain()
		{
			Launch.Wait(1);
			MelriRia.Bonuses.Cookie cookie = Place("FortuneCookie").GetComponent<MelriRia.Bonuses.Cookie>();
			object touched = null;
			bool ended = false;
			cookie.onCookieTouch = (sender, args) => touched = sender;

			Launch.Tap("CookieButton");
			Assert.Same(cookie, touched);
			Assert.Null(GameObject.Find("CookieText"));
			// Checked straight after the call, with no wait, so the end callback is expected to
			// run before CrackOpen returns.
			cookie.CrackOpen(new MelriRia.Bonuses.CookieData(40, MelriRia.Bonuses.CookieType.SCORE), () => ended = true);
			Assert.True(ended && cookie.wasRevealed);
			Assert.Equal("40", Text("CookieText"));
			Assert.True(GameObject.Find("Ribbon").GetComponent<Renderer>().enabled);
			Assert.DoesNotContain("CookieButton", Launch.Show());

			cookie.ResetToVIP();
			Assert.Null(GameObject.Find("CookieText"));
			// Gives the VIP sprite two seconds to appear.
			Launch.Wait(2);
			Assert.Equal("Cookie_VIP_L1", GameObject.Find("CookieImage").GetComponent<tk2dSprite>().CurrentSprite.name);
			Assert.Contains("CookieButton", Launch.Show());
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void AGemFollowsItsPathIntoTheDestroyerWhichRemovesItAndTheShipIsDraggedWithinItsBounds()
		{
			Launch.Wait(1);
			Place("SpaceGems");
			GemObject gem = GameObject.Find("Gem").GetComponent<GemObject>();
			bool destroyed = false;
			gem.gemDestoryed = () => destroyed = true;
			// Seeded just before StartTween because the gem's type is drawn from Random at that
			// point.
			Random.InitState(3);
			gem.StartTween(new Vector3(-100, 200, 0), new Vector3(0, -200, 0), new Vector3(300, -200, 0));
			GemInfo info = gem.GetGemInfo();
			// Seed 3 draws a big gem: variant 3 or 4, 25 points.
			Assert.Equal(GEM_TYPE.BIG_GEM, info.Type);
			Assert.Equal(25, info.Score);
			Assert.Equal(info.SpriteName, GameObject.Find("Gem").GetComponent<tk2dSprite>().CurrentSprite.name);
			Launch.Wait(2.5f);
			// Along X to A in 2 s, then halfway to B.
			Assert.Equal(-50f, GameObject.Find("Gem").transform.position.x, 1);
			// The rest of the path ends in the destroyer, which fires gemDestoryed and removes the
			// gem.
			Launch.Wait(4);
			Assert.True(destroyed);
			Assert.Null(GameObject.Find("Gem"));

			// A finger on the ship drags it sideways, no further than the right bound.
			Camera camera = Camera.main;
			Vector3 ship = GameObject.Find("Ship").transform.position;
			Touch(camera.WorldToScreenPoint(ship), TouchPhase.Began);
			// The finger moves up by 40, but the ship's y stays at -250: only x follows the drag.
			Touch(camera.WorldToScreenPoint(ship + new Vector3(120, 40, 0)), TouchPhase.Moved);
			Assert.Equal(new Vector3(120, -250, 0), GameObject.Find("Ship").transform.position);
			// A drag 900 to the right is clamped to the right bound at x 300.
			Touch(camera.WorldToScreenPoint(ship + new Vector3(900, 0, 0)), TouchPhase.Moved);
			Assert.Equal(300f, GameObject.Find("Ship").transform.position.x, 1);
			Assert.Empty(EngineHost.Exceptions);
		}

		/// <summary>
		/// Sets a single touch and advances one 0.05 s frame so the ship reads it.
		/// </summary>
		private static void Touch(Vector3 position, TouchPhase phase)
		{
			EngineHost.SetTouches(new Touch { position = position, phase = phase });
			EngineHost.Frame(0.05f);
		}

		[Fact]
		public void AnIngredientHittingTheCauldronSideShakesItAndOneFallingInFadesAway()
		{
			Launch.Wait(1);
			Place("Cauldron");
			GameObject ingredient = GameObject.Find("Ingredient");
			Vector3 pot = GameObject.Find("CauldronPot").transform.position;

			// Placed just outside the outer side so it hits the cauldron wall, which shakes the
			// pot off its position.
			ingredient.transform.position = GameObject.Find("OuterSide").transform.position + new Vector3(-5, 0, 0);
			Launch.Wait(0.2f);
			Assert.NotEqual(pot, GameObject.Find("CauldronPot").transform.position);
			// Moved away so the shake can settle; after one second the pot is back where it
			// started.
			ingredient.transform.position = new Vector3(0, 300, 0);
			Launch.Wait(1);
			Assert.Equal(pot, GameObject.Find("CauldronPot").transform.position);

			// Dropped into the pot, the ingredient loses its collider within 0.1 s so it cannot
			// hit again, then is gone 0.3 s later.
			ingredient.transform.position = pot;
			Launch.Wait(0.1f);
			Assert.False(ingredient.GetComponent<CircleCollider2D>().enabled);
			Launch.Wait(0.3f);
			Assert.Null(GameObject.Find("Ingredient"));
			Assert.Empty(EngineHost.Exceptions);
		}
	}
}
