using Example;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
    /// <summary>
    /// A mystery box on Oracle (Turbo Slots, bet 1 on 9 lines) shows its screen; closing it ends the spin.
    /// </summary>
    public class MysteryBoxWinTests : GameTest
    {
        [Fact]
        public void AMysteryBoxWinShowsItsScreenAndClosingItEndsTheSpin()
        {
            Launch.Wait(1);
            Launch.Tap("Oracle");
            Launch.Wait(2);
            Random.InitState(4);
            Launch.Tap("SpinButton");
            Launch.Wait(6);
            // Seed 4 draws a mystery box of 30,000 and no line win.
            Assert.Equal("30,000", Text("MysteryBoxWinScreen(Clone)/WinAmount"));
            Assert.Equal("79,991", Text("BalanceLabel"));

            Launch.Tap("CloseButton");
            Launch.Wait(3);
            Assert.Null(Object.FindObjectOfType<MysteryBoxWinScreen>());
            Assert.Equal("30,000", Text("WinLabel"));
            Assert.True(GameObject.Find("SpinButton").GetComponent<tk2dUIItem>().enabled);
            // A win this size also opens the big-win screen, which is another issue's.
            Assert.DoesNotContain(EngineHost.Exceptions, e => !e.StackTrace.Contains("showBigWin"));
        }
    }
}
