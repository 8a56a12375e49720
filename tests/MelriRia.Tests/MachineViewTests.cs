using Example;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
    /// <summary>
    /// Spins the Wolves machine (bet 1 on 9 lines) from its own spin button, opened as the Turbo
    /// Slots lobby opens it.
    /// </summary>
    public class MachineViewTests : GameTest
    {
        private MachineView OpenWolves(int seed)
        {
            Launch.Wait(2);
            Launch.Tap("Wolves");
            Launch.Wait(2);
            Random.InitState(seed);
            return Object.FindObjectOfType<MachineView>();
        }

        [Fact]
        public void ASpinThatPaysShowsTheWinAndAddsItToTheBalanceWhenTheReelsStop()
        {
            MachineView view = OpenWolves(7);
            Launch.Tap("SpinButton");
            Launch.Wait(0.5f);
            Assert.True(view.IsSpinAnimationInProgress());

            Launch.Wait(4);
            Assert.False(view.IsSpinAnimationInProgress());
            // Seed 7 draws a grid whose lines pay 60 at bet 1: 60 on the win label and
            // 50,000 - 9 + 60 on the balance.
            Assert.Equal("60", Text("WinLabel"));
            Assert.Equal("50,051", Text("BalanceLabel"));
            Assert.True(GameObject.Find("SpinButton").GetComponent<tk2dUIItem>().enabled);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ASecondTapStopsTheReelsEarlyAndTheSpinEnds()
        {
            MachineView view = OpenWolves(1);
            Launch.Tap("SpinButton");
            Launch.Wait(0.3f);
            Launch.Tap("SpinButton");
            Launch.Wait(0.8f);
            // A spin left to run takes more than 2 s (the last reel travels 23 symbols).
            Assert.False(view.IsSpinAnimationInProgress());
            Assert.True(GameObject.Find("SpinButton").GetComponent<tk2dUIItem>().enabled);
            Assert.Equal("0", Text("WinLabel"));
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
