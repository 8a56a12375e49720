using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
    /// <summary>
    /// The Turbo Slots lobby: its machine buttons, downloads, scrolling and locks.
    /// </summary>
    public class LobbyTests : GameTest
    {
        /// <summary>
        /// Full hierarchy path of the Wolves button, used where its components are read, while taps
        /// use the plain name.
        /// </summary>
        private const string WolvesButton = "LobbyGUI/ScrollArea/MachineButtons/Wolves";

        public LobbyTests()
        {
            Launch.Wait(0.5f);
        }

        [Fact]
        public void ATappedMachineDownloadsItsBundleOpensAndLeadsBackToTheLobby()
        {
            // The progress sprite is taken before the tap. A clip height of 1 afterwards shows the
            // bar reached full during the download.
            tk2dClippedSprite progressBar = GameObject.Find(WolvesButton).GetComponent<TurboSlotsLobbyStageDownloadProgress>()._downloadProgressSprite;
            Launch.Tap("Wolves");
            Launch.Wait(1f);

            Assert.Contains(server.Requests, call => call.Route == "bundles/Wolves");
            Assert.Equal(1f, progressBar.ClipRect.height);
            Assert.Equal("Wolves", AppEnvironment.instance.getStageName());
            Assert.Equal("50,000", Text("BalanceLabel"));

            Assert.True(Launch.Tap("LobbyButton"));
            Launch.Wait(1f);

            Assert.Empty(EngineHost.Exceptions);
            Assert.Equal("TurboSlotsLobby", AppEnvironment.instance.getStageName());
            Assert.Equal("50,000", Text("BalanceText"));
            // Back in the lobby, no Machine object may remain from the closed stage.
            Assert.Null(Object.FindObjectOfType<Machine>());
        }

        [Fact]
        public void FailedDownloadShowsPopupAndLobbyStays()
        {
            // The bundle route fails, so the tap must end in the failure popup with no bundle
            // loaded.
            server.SetFailure("bundles/Wolves", true);
            Launch.Tap("Wolves");
            Launch.Wait(1f);

            Assert.NotNull(GameObject.Find("DownloadFailedOkButton"));
            Assert.False(AssetBundleManager.instance.isAssetBundleLoaded("Wolves"));
            Launch.Tap("DownloadFailedOkButton");
            Assert.Null(GameObject.Find("DownloadFailedOkButton"));
            // After the popup closes, the Wolves button must be usable again.
            Assert.True(GameObject.Find(WolvesButton).GetComponent<tk2dUIItem>().enabled);
            Assert.Equal("50,000", Text("BalanceText"));

            // A body that is not a bundle fails the same way.
            server.SetFailure("bundles/Wolves", false);
            // The failure flag is cleared first so that this body is actually served.
            server.SetReply("bundles/Wolves", "not a bundle");
            Launch.Tap("Wolves");
            Launch.Wait(1f);
            Assert.True(Launch.Tap("DownloadFailedOkButton"));
            Assert.True(GameObject.Find(WolvesButton).GetComponent<tk2dUIItem>().enabled);
        }

        [Fact]
        public void ScrollPositionIsKeptWhenTheLobbyIsBuiltAgain()
        {
            Launch.Scroll("ScrollArea", 0.4f);
            // The lobby is rebuilt after scrolling; the scroll value must come back as 0.4.
            AppEnvironment.instance.ReplaceStage(GameConfig.data.FIRST_STAGE, StageOpenTriggerType.OpenedFromAnotherStage);
            Launch.Wait(0.5f);

            Assert.Equal(0.4f, GameObject.Find("ScrollArea").GetComponent<tk2dUIScrollableArea>().Value);
        }

        [Fact]
        public void ALockedMachineShowsWhatItNeedsAndDoesNotOpen()
        {
            Launch.Tap("Pirates");

            // The lock message appears at once and is expected to be gone after three seconds,
            // with the lobby still open.
            Assert.Equal("NEEDS LEVEL 5", Text("LockedText"));
            Launch.Wait(3f);
            Assert.Null(GameObject.Find("LockedText"));
            Assert.Equal("TurboSlotsLobby", AppEnvironment.instance.getStageName());
        }

        [Fact]
        public void MachinesUnlockByLevelAndBalanceAndABalanceUnlockOutlastsTheBalance()
        {
            // Defaults: Wolves open, while Pirates and Musketeers are locked.
            Assert.False(Locked("Wolves"));
            Assert.True(Locked("Pirates"));
            Assert.True(Locked("Musketeers"));

            // Level 5 with 999,999 unlocks Pirates but not Musketeers. A balance of 1,000,000 then
            // unlocks Musketeers even at level 1.
            SyncFromServer(level: 5, balance: 999999);
            Assert.False(Locked("Pirates"));
            Assert.True(Locked("Musketeers"));

            SyncFromServer(level: 1, balance: 1000000);
            Assert.False(Locked("Musketeers"));
            // The balance drops to 10 before the relaunch. Musketeers must stay unlocked, while
            // Pirates locks again because the level is back to 1.
            SyncFromServer(level: 1, balance: 10);
            Relaunch();
            Launch.Wait(0.5f);
            Assert.False(Locked("Musketeers"));
            Assert.True(Locked("Pirates"));
        }

        [Fact]
        public void TheFeaturedMachineIsUnlocked()
        {
            // The featured machine is written straight into stored preferences, then read by the
            // relaunched lobby.
            PlayerPreferencesWriter.SetString(Lobby.FEATURED_MACHINE_STRING, "Pirates");
            Relaunch();
            Launch.Wait(0.5f);

            Assert.False(Locked("Pirates"));
            Assert.True(Locked("Musketeers"));
        }

        private void SyncFromServer(int level, long balance)
        {
            // Balance and level are sent as JSON strings, matching the other prefs replies.
            server.SetReply("prefs/load", "{\"success\":true,\"prefs\":{\"balance\":\"" + balance + "\",\"level\":\"" + level + "\"}}");
            AppEnvironment.instance.syncPlayerPrefs();
            Launch.Wait(0.5f);
        }

        private static bool Locked(string machine)
        {
            // A machine counts as locked when its button's enabled-state object is inactive.
            return !GameObject.Find(machine).GetComponent<TurboSlotsLobbyMachineButton>().enabledState.activeSelf;
        }
    }
}
