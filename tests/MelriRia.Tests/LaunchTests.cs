using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
    public class LaunchTests : GameTest
    {
        [Fact]
        public void TheLaunchOpensTheLobbyWithTheStartingBalanceAndLevel()
        {
            EngineHost.RunFor(1f);

            Assert.Empty(EngineHost.Exceptions);
            Assert.Equal("TurboSlotsLobby", AppEnvironment.instance.getStageName());
            Assert.Equal("50,000", Text("BalanceText"));
            Assert.Equal("1", Text("LevelLabel"));
            Assert.Contains(server.Requests, call => call.Route == "prefs/load");
        }
    }
}
