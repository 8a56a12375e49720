using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
    public class LaunchTests : GameTest
    {
        [Fact]
        public void TheLaunchOpensTheLobbyWithTheStartingBalanceAndLevel()
        {
            Launch.Wait(1f);

            Assert.Empty(EngineHost.Exceptions);
            Assert.Equal("TurboSlotsLobby", AppEnvironment.instance.getStageName());
            Assert.Equal("50,000", Text("BalanceText"));
            Assert.Equal("1", Text("LevelLabel"));
            Assert.Contains(server.Requests, call => call.Route == "prefs/load");
        }

        [Fact]
        public void AReturningPlayerFindsTheBalanceAndCollectTimerOfTheLastSession()
        {
            Launch.Wait(1f);
            Assert.True(Launch.Tap("CollectButton"));
            // Relaunch keeps the same data folder. The balance of 50,000 plus the 500 collected,
            // and the collect timer, must both come back from what the first session stored.
            Relaunch();
            Launch.Wait(1f);

            Assert.Equal("50,500", Text("BalanceText"));
            Assert.StartsWith("02:59:", Text("CollectTime"));
        }

        [Fact]
        public void TheServersCopyOfThePlayersPreferencesReplacesTheLocalOne()
        {
            Launch.Wait(1f);
            // The reply is set after the launch's own load, so only the explicit syncPlayerPrefs
            // call can bring in the server's balance 777 and level 3.
            server.SetReply("prefs/load", "{\"success\":true,\"prefs\":{\"balance\":\"777\",\"level\":\"3\"}}");
            AppEnvironment.instance.syncPlayerPrefs();
            Launch.Wait(2f);

            Assert.Equal("777", Text("BalanceText"));
            Assert.Equal("3", Text("LevelLabel"));
        }

        [Fact]
        public void WithoutTheServerThePlayerKeepsTheLocalPreferences()
        {
            server.SetFailure("prefs/load", true);
            Launch.Wait(1f);

            Assert.Empty(EngineHost.Exceptions);
            Assert.Equal("50,000", Text("BalanceText"));
        }

        [Fact]
        public void PausingTheAppBacksThePlayersPreferencesUpToTheServer()
        {
            Launch.Wait(1f);
            Launch.Tap("CollectButton");
            EngineHost.Pause(true);
            Launch.Wait(1f);

            // Last picks the save sent after the pause. The collect has made the stored balance
            // 50500, written without separators inside the prefs field.
            var save = server.Requests.Last(call => call.Route == "prefs/save");
            Assert.Contains("\"balance\":\"50500\"", save.Fields["prefs"]);
        }
    }
}
