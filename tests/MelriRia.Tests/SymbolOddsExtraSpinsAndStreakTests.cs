using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
    /// <summary>
    /// Side experiences, each switched on in a shipped machine of its own (bet 1
    /// on 9 lines), from a tap on the spin button with Random seeded so that the feature triggers.
    /// </summary>
    public class SymbolOddsExtraSpinsAndStreakTests : SpinTest
    {
        private static void Spin(float seconds = 12)
        {
            Launch.Tap("SpinButton");
            Launch.Wait(seconds);
        }

        private static string[] Sprites(Reel reel)
        {
            return reel.symbolList.Select(s => s.sprite.CurrentSprite.name).ToArray();
        }

        [Fact]
        public void AScatterPicksTheSymbolWhoseOddsRiseForTheFreeSpins()
        {
            OpenMachine("SymbolOdds", 7);
            Spin(6);
            // Seed 7 lands three scatters: the wolves' popup holds the spin until a pick, which
            // shows the symbol the scatter chose (the lantern, NORMAL_3); the others are dealt
            // the rest.
            Launch.Tap("Pick1");
            Launch.Wait(1);
            Assert.Equal("W_p3", GameObject.Find("Pick1").GetComponent<tk2dSprite>().CurrentSprite.name);
            Launch.Wait(10);
            Assert.Null(GameObject.Find("Pick1"));
            // The free spins draw the lantern at its raised odds (60 against 61 for all the rest).
            Assert.Equal("4", Text("FreeSpinsAmount"));
            Assert.Equal(9, Object.FindObjectsOfType<Reel>().Sum(r => Sprites(r).Count(name => name == "Lantern")));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheCannonStopsTheWheelOnTheSymbolWhoseOddsRise()
        {
            OpenMachine("Cannons", 7);
            Spin(6);
            // The pirates' popup holds the spin while the wheel turns; the cannon's shot stops it
            // with the scatter's symbol (the lantern, image3) under the cannon, and the rest go.
            Launch.Wait(6);
            Assert.True(Launch.Tap("FireButton"));
            Launch.Wait(2.2f);
            GameObject chosen = GameObject.Find("image3");
            Assert.Equal(1f, chosen.transform.localPosition.x);
            Assert.Equal("highlight", chosen.GetComponent<MeshRenderer>().sharedMaterial.name);
            Assert.Null(GameObject.Find("image1"));
            Launch.Wait(5);
            Assert.True(Launch.Tap("CannonCloseButton"));
            Launch.Wait(10);
            Assert.Null(GameObject.Find("image3"));
            Assert.Equal("4", Text("FreeSpinsAmount"));
            Assert.Equal(9, Object.FindObjectsOfType<Reel>().Sum(r => Sprites(r).Count(name => name == "Lantern")));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void InFreeSpinsEachDragonDrawsExtraFreeSpinsShownOnABadge()
        {
            OpenMachine("ExtraSpins", 7);
            Spin(6);
            // Seed 7 lands three scatters (5 free spins); the first free spin lands six dragons,
            // each drawing 1 to 3 extra free spins shown on a badge over it.
            Launch.Tap("CloseButton");
            Launch.Wait(3);
            string[] badges = Object.FindObjectsOfType<SpriteRenderer>().Select(r => r.gameObject.name)
                .Where(name => name.StartsWith("AdditionalFreeSpinsBadge")).ToArray();
            Assert.Equal(new[] { 1, 1, 2, 2, 1, 1 }, badges.Select(name => name["AdditionalFreeSpinsBadge".Length] - '0'));
            Assert.All(badges, name => Assert.NotNull(GameObject.Find(name).GetComponentInParent<Reel>()));
            // Each adds its draw less one to the free spins: 5 - 1 + 2; the second free spin's
            // dragons draw 2, 3 and 2: 6 - 1 + 4.
            Assert.Equal("6", Text("FreeSpinsAmount"));
            Launch.Wait(3);
            Assert.Equal("9", Text("FreeSpinsAmount"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void AWinningStreakFillsTheBarTurnsItsSymbolsWildAndALosingStepEndsIt()
        {
            OpenMachine("Streaks", 3);
            // Seed 3 wins the first two spins: at a streak of 2 every coin on the reels gets a
            // frame (coins turn wild from 2 wins on, and the coins' stage table draws few of them).
            for (int i = 0; i < 2; i++)
            {
                Spin(8);
                Launch.Tap("CloseButton");
                Launch.Wait(2);
            }
            Assert.Equal("2/4", Text("StreakCount"));
            Assert.Equal(5, Object.FindObjectsOfType<SpriteRenderer>().Count(r => r.gameObject.name == "NORMAL_4_frame(Clone)"));
            // The next spin lands a coin as a wild, which completes a line paying 40.
            Spin(8);
            Assert.Equal("3/4", Text("StreakCount"));
            Assert.Equal(1, Object.FindObjectsOfType<Reel>().Sum(r => Sprites(r).Count(name => name == "Coin_wild")));
            Assert.Equal("40", Text("WinLabel"));
            // The one after loses: the streak ends.
            Spin(8);
            Assert.Equal("0/4", Text("StreakCount"));
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
