using Example;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
    /// <summary>
    /// The Panda Slots lobby's race, against the game-server stand-in's race route: the screens
    /// when no race runs or the server is out of reach, and the race reward.
    /// </summary>
    public class RaceTests : GameTest
    {
        public RaceTests() : base("PandaSlots")
        {
        }

        [Fact]
        public void WithNoRaceTheCompetitionButtonShowsTheNotActiveScreenWhichEitherButtonCloses()
        {
            Launch.Wait(2f);
            Assert.Equal("No Active Race", Text("CompetitionTime"));

            Launch.Tap("CompetitionInfoButton");
            Launch.Wait(1f);
            Assert.True(Launch.Tap("RaceNotActiveOkButton"));
            Launch.Wait(1f);
            Assert.Null(GameObject.Find("RaceNotActiveCloseButton"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void WhenTheRaceServerStaysOutOfReachTheLobbySaysSoAndShowsTheNoConnectionScreen()
        {
            server.SetFailure("race", true);
            Relaunch();
            server.SetFailure("race", true);
            // Five failed polls, fifteen seconds apart.
            Launch.Wait(80f);

            Assert.Equal("No Connection", Text("CompetitionTime"));
            Launch.Tap("CompetitionInfoButton");
            Launch.Wait(1f);
            Assert.True(Launch.Tap("RaceNoConnectionCloseButton"));
            Launch.Wait(1f);
            Assert.Null(GameObject.Find("RaceNoConnectionOkButton"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ARaceRewardFromTheServerIsAddedToTheBalanceAndShownOnTheWinScreen()
        {
            server.SetReply("race", "{\"resultOk\":0,\"reward\":\"25000\",\"sessionId\":\"second place\"}");
            Relaunch();
            server.SetReply("race", "{\"resultOk\":0,\"reward\":\"25000\",\"sessionId\":\"second place\"}");
            Launch.Wait(2f);

            Assert.Equal("25,000", Text("RaceWinAmount"));
            Assert.Equal("second place", Text("RaceWinInfo"));
            Launch.Tap("RaceWinCollectButton");
            Launch.Wait(3f);
            Assert.Equal("75,000", Text("BalanceText"));
            Assert.Null(GameObject.Find("RaceWinAmount"));
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
