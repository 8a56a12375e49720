using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
	/// <summary>
	/// Free spins as the player sees them on Turbo Slots machines opened as the lobby opens them
	/// (bet 1 on 9 lines), Random seeded so that the feature triggers: the retrigger, the
	/// background changed during free spins, sticky wilds and the scatter build-up on the reels.
	/// </summary>
	public class FreeSpinsScreenTests : SpinTest
	{
		/// <summary>
		/// Opens a machine that the lobby lists with a tap on it, then seeds Random.
		/// </summary>
		private static void OpenFromLobby(string machine, int seed)
		{
			Launch.Wait(2);
			Launch.Tap(machine);
			Launch.Wait(2);
			Random.InitState(seed);
		}

		/// <summary>
		/// Lets the free spins run, closing the big-win screens they open, until the named object shows
		/// (or, with null, until the spin ends and the lobby button comes back). Gives the free-spins
		/// counter as it was last seen before.
		/// </summary>
		private string RunFreeSpinsUntil(string shown)
		{
			string counter = null;
			for (int i = 0; i < 400; i++)
			{
				if (shown != null ? GameObject.Find(shown) != null : GameObject.Find("LobbyButton").GetComponent<tk2dUIItem>().enabled)
				{
					return counter;
				}
				if (GameObject.Find("BigWinCloseButton") != null)
				{
					Launch.Tap("BigWinCloseButton");
				}
				if (GameObject.Find("FreeSpinsAmount") != null)
				{
					counter = Text("FreeSpinsAmount");
				}
				Launch.Wait(0.25f);
			}
			Assert.Fail(shown ?? "the spin's end");
			return counter;
		}

		[Fact]
		public void ThreeScattersDuringFreeSpinsAddFreeSpinsInPlace()
		{
			// Seed 20 draws three scatters on Dragons: 5 free spins; seed 0 then draws three more on a free spin.
			OpenFromLobby("Dragons", 20);
			Launch.Tap("SpinButton");
			Launch.Wait(6);
			Launch.Tap("CloseButton");
			Launch.Wait(1);
			Random.InitState(0);
			Assert.Equal("3", RunFreeSpinsUntil("RetriggerAnimationScreen(Clone)"));
			// No scatter screen this time: a "+5" rises from the counter, which shows one more for half a second.
			Assert.Null(GameObject.Find("ScatterSummaryScreen(Clone)"));
			Assert.Equal("+5", Text("RetriggerAnimationScreen(Clone)/FreeSpinsAdded"));
			Assert.Equal("8", Text("FreeSpinsAmount"));
			Launch.Wait(0.5f);
			Assert.Equal("7", Text("FreeSpinsAmount"));
			Launch.Wait(2);
			Assert.Null(GameObject.Find("RetriggerAnimationScreen(Clone)"));

			RunFreeSpinsUntil(null);
			Launch.Wait(5);
			// The ten free spins won 18,310 in all, at no stake.
			Assert.Equal("18,310", Text("WinLabel"));
			Assert.Equal("68,301", Text("BalanceLabel"));
			Assert.Null(GameObject.Find("FreeSpinsAmount"));
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void ThreeScattersOnTheLastFreeSpinShowTheScatterScreenAgain()
		{
			// After seed 20's 5 free spins start on Dragons, seed 38 draws three scatters on the last one.
			OpenFromLobby("Dragons", 20);
			Launch.Tap("SpinButton");
			Launch.Wait(6);
			Launch.Tap("CloseButton");
			Launch.Wait(1);
			Random.InitState(38);
			Assert.Equal("1", RunFreeSpinsUntil("ScatterSummaryScreen(Clone)"));
			// None is left to add to in place: the screen shows the 5 new free spins.
			Assert.Equal("5", Text("ScatterSummaryScreen(Clone)/FreeSpins"));
			Assert.Null(GameObject.Find("RetriggerAnimationScreen(Clone)"));

			Launch.Tap("CloseButton");
			Launch.Wait(1);
			Assert.Equal("5", Text("FreeSpinsAmount"));
			RunFreeSpinsUntil(null);
			Launch.Wait(5);
			// The ten free spins won 8,590 in all.
			Assert.Equal("8,590", Text("WinLabel"));
			Assert.Equal("58,581", Text("BalanceLabel"));
			Assert.Empty(EngineHost.Exceptions);
		}

		private static string Sprite(string name)
		{
			return GameObject.Find(name).GetComponent<SpriteRenderer>().sprite.name;
		}

		[Fact]
		public void TheBackgroundChangesForTheFreeSpinsAndComesBackAfterThem()
		{
			// FreeSpinsBackground has the Wolves background changer; seed 20 draws three scatters: 5 free spins.
			OpenMachine("FreeSpinsBackground", 20);
			Assert.Equal("Background", Sprite("Background/ScreenBackground(Clone)"));
			Launch.Tap("SpinButton");
			Launch.Wait(6);
			Assert.Equal("Background", Sprite("Background/ScreenBackground(Clone)"));

			Launch.Tap("CloseButton");
			Launch.Wait(1);
			Assert.Equal("FreeSpinsBackground", Sprite("Background/ScreenBackground(Clone)"));
			Assert.Equal("FreeSpinsReelsBackground", Sprite("Background/ScreenBackground(Clone)2"));
			Assert.True(GameObject.Find("FallingSnow(Clone)").GetComponent<ParticleSystem>().isPlaying);

			RunFreeSpinsUntil(null);
			Assert.Equal("5,180", Text("WinLabel"));
			Assert.Equal("Background", Sprite("Background/ScreenBackground(Clone)"));
			Assert.Equal("ReelsBackground", Sprite("Background/ScreenBackground(Clone)2"));
			Launch.Wait(6);
			Assert.Null(GameObject.Find("FallingSnow(Clone)"));
			Assert.Empty(EngineHost.Exceptions);
		}

		private static int StickyWildEffects()
		{
			return Object.FindObjectsOfType<Transform>().Count(t => t.name == "StickyWildEffect(Clone)");
		}

		[Fact]
		public void WildsStickDuringTheFreeSpinsOfACliffhangerMachineAndGoAfterThem()
		{
			// StickyWilds is a cliffhanger machine; seed 7 draws three scatters: 5 free spins.
			OpenMachine("StickyWilds", 7);
			Launch.Tap("SpinButton");
			Launch.Wait(6);
			Launch.Tap("CloseButton");
			Launch.Wait(1);
			Assert.Equal(0, StickyWildEffects());
			RunFreeSpinsUntil("StickyWildEffect(Clone)");
			// A wild landed on a free spin: a wild with the light effect now covers its cell.
			Assert.Equal("Wild", GameObject.Find("StickyWildEffect(Clone)").transform.parent.GetComponent<Symbol>().spriteName);
			RunFreeSpinsUntil(null);
			// Four wilds stuck by the last free spin; the free spins won 580.
			Assert.Equal(4, StickyWildEffects());
			Assert.Equal("580", Text("WinLabel"));

			// The next paid spin lets them go.
			Launch.Tap("SpinButton");
			Launch.Wait(6);
			Assert.Equal(0, StickyWildEffects());
			Assert.Equal("50,562", Text("BalanceLabel"));
			Assert.Empty(EngineHost.Exceptions);
		}

		/// <summary>
		/// The reel that the scatter build-up's fire square frames now, or -1 without one.
		/// </summary>
		private static int BuildupReel()
		{
			Transform square = Object.FindObjectsOfType<Transform>().SingleOrDefault(t => t.name == "FIRE_LINE_DRAW_SCATTER_BUILDUP");
			if (square == null)
			{
				return -1;
			}
			float x = (square.GetChild(0).position.x + square.GetChild(3).position.x) / 2;
			return Object.FindObjectsOfType<Reel>().Single(reel => Mathf.Approximately(reel.getViewportBounds().center.x, x)).reelNumber;
		}

		[Fact]
		public void TwoScattersLandedMakeTheLaterReelsBuildUpOneAfterTheOther()
		{
			// ScatterBuildup builds up on reels 2 to 4; seed 6 lands a scatter on reel 0 and on reel 1.
			OpenMachine("ScatterBuildup", 6);
			Launch.Tap("SpinButton");
			Launch.Wait(1.5f);
			Assert.Equal(-1, BuildupReel());
			Launch.Wait(0.5f);
			Assert.Equal(2, BuildupReel());
			Launch.Wait(1.1f);
			Assert.Equal(3, BuildupReel());
			Launch.Wait(1.1f);
			Assert.Equal(4, BuildupReel());
			Launch.Wait(3);
			// The last reel stopped: no build-up is left; two scatters pay nothing, the lines pay 13.
			Assert.Equal(-1, BuildupReel());
			Assert.True(GameObject.Find("LobbyButton").GetComponent<tk2dUIItem>().enabled);
			Assert.Equal("13", Text("WinLabel"));
			Assert.Equal("50,004", Text("BalanceLabel"));
			Assert.Empty(EngineHost.Exceptions);
		}
	}
}
