/*
 * Checks the Panda Slots lobby through its scene objects: Machine resolves a button path under
 * LobbyGUI/MachineButtons, Locked reads whether that button's Lock child is active, and PagesX
 * reads the horizontal offset of the page strip. Each test waits for the lobby to load before
 * tapping or asserting, and the race test relaunches and then sets a race on the server so that
 * the lobby shows it.
 */
using Example;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
    public class PandaLobbyTests : GameTest
    {
        /// <summary>
        /// Paths relative to MachineButtons, for use with Machine and Locked.
        /// </summary>
        private const string WOLVES = "AllPages/Page1/WolvesButton";
        private const string PIRATES = "AllPages/Page1/PiratesButton";
        private const string MUSKETEERS = "AllPages/Page2/MusketeersButton";

        public PandaLobbyTests() : base("PandaSlots")
        {
        }

        private static Transform Machine(string path)
        {
            return GameObject.Find("LobbyGUI").transform.Find("MachineButtons/" + path);
        }

        private static bool Locked(string path)
        {
            // Locked means the button's Lock child is active itself; a parent page being hidden
            // does not change the result.
            return Machine(path).Find("Lock").gameObject.activeSelf;
        }

        private static float PagesX()
        {
            // Each page step moves this by 1200: page one is at 0, page two at -1200, and the next
            // step reaches -2400.
            return GameObject.Find("LobbyGUI/MachineButtons/AllPages").transform.localPosition.x;
        }

        [Fact]
        public void TheLobbyOpensWithBalanceLevelAndItsMachines()
        {
            Launch.Wait(2f);

            Assert.Empty(EngineHost.Exceptions);
            Assert.Equal("PandaSlotsLobby", AppEnvironment.instance.getStageName());
            Assert.Equal("50,000", Text("BalanceText"));
            Assert.Equal("1", Text("LevelLabel"));
            Assert.NotNull(GameObject.Find("WolvesButton"));
            Assert.False(Locked(WOLVES));
            Assert.True(Locked(PIRATES));
            // GameObject.Find returns only active objects, so a null here means the second page is
            // not shown at startup.
            Assert.Null(GameObject.Find("MusketeersButton"));
        }

        [Fact]
        public void PagesMoveByTapAndSwipeWrapAroundAndAreKeptForTheNextVisit()
        {
            Launch.Wait(2f);
            Launch.Tap("NextPageButton");
            Launch.Wait(1f);
            Assert.Equal(-1200f, PagesX());
            Assert.NotNull(GameObject.Find("MusketeersButton"));
            Assert.Null(GameObject.Find("WolvesButton"));

            Launch.Tap("NextPageButton");
            Launch.Wait(1f);
            Assert.Equal(-2400f, PagesX());
            Assert.NotNull(GameObject.Find("WolvesButton"));

            // A swipe here moves back one page, from -2400 to -1200.
            Assert.True(Launch.Swipe("SwipeArea"));
            Launch.Wait(1f);
            Assert.Equal(-1200f, PagesX());
            Assert.NotNull(GameObject.Find("MusketeersButton"));

            Launch.Tap("FeaturedMachine");
            // Reopening the lobby stage after the tap should restore the page the player left on,
            // the second, instead of resetting to the first.
            AppEnvironment.instance.ReplaceStage("PandaSlotsLobby", StageOpenTriggerType.OpenedFromAnotherStage);
            Launch.Wait(1f);
            Assert.NotNull(GameObject.Find("MusketeersButton"));
        }

        [Fact]
        public void ALockedMachineShowsItsLockAndAnOpenOneOpensItsStage()
        {
            Launch.Wait(2f);
            tk2dUIItem store = GameObject.Find("StoreButton").GetComponent<tk2dUIItem>();

            Launch.Tap("PiratesButton");
            Launch.Wait(1f);
            Assert.True(Locked(PIRATES));
            Assert.Equal("SlotsGUI.levelSafeText", Text("PiratesButton/Lock/LockedText"));
            // The popup for a locked machine leaves the store button enabled.
            Assert.True(store.enabled);

            Launch.Tap("WolvesButton");
            Launch.Wait(1f);
            Assert.Equal("Wolves", AppEnvironment.instance.getStageName());
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void DuringARaceItsMachinesAreUnlocked()
        {
            Relaunch();
            // The race names Pirates and Wolves, so Pirates loses its lock and Musketeers, which
            // is outside the race, keeps it.
            server.SetRace("Pirates-Wolves");
            Launch.Wait(2f);

            Assert.False(Locked(PIRATES));
            Assert.True(Locked(MUSKETEERS));
            Assert.NotNull(GameObject.Find("RaceMachineButton(Clone)"));
            string timeLeft = Text("CompetitionTime");
            Launch.Wait(6f);
            // Six seconds is enough for the countdown text to change.
            Assert.NotEqual(timeLeft, Text("CompetitionTime"));
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
