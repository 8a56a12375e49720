/*
 * Drives the Panda Slots lobby and its race machines by taps and waits, while the test server's
 * race route is set up per test: SetRace starts a race or, with null, ends it; SetFailure makes
 * requests fail; SetReply fixes the answer; Requests records what the game sent. The checks read
 * on-screen texts, objects found in the scene and recorded race requests whose tag is update.
 * EnterRaceMachine is the usual start: relaunch, set a race, then open its machine from the lobby.
 * The balance checks start from the new player's 50,000.
 */
using System.Linq;
using Example;
using GameServer;
using UnityEngine;
using UnityTest;
using Xunit;

namespace MelriRia.Tests
{
    /// <summary>
    /// The Panda Slots lobby's race, against the game-server stand-in's race route: the screens
    /// when no race runs or the server is out of reach, the leaderboard, a race machine's score,
    /// the race's end and the race reward.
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
            // The failure is set both before and after Relaunch, so it holds whether or not
            // Relaunch keeps the server's earlier settings.
            server.SetFailure("race", true);
            Relaunch();
            server.SetFailure("race", true);
            // Five failed polls, fifteen seconds apart.
            Launch.Wait(80f);

            // Five polls at fifteen-second gaps take at least 75 s, so 80 s allows a little extra
            // time.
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
            // As with the failure above, the reply is set on both sides of Relaunch.
            server.SetReply("race", "{\"resultOk\":0,\"reward\":\"25000\",\"sessionId\":\"second place\"}");
            Relaunch();
            server.SetReply("race", "{\"resultOk\":0,\"reward\":\"25000\",\"sessionId\":\"second place\"}");
            Launch.Wait(2f);

            Assert.Equal("25,000", Text("RaceWinAmount"));
            Assert.Equal("second place", Text("RaceWinInfo"));
            Launch.Tap("RaceWinCollectButton");
            Launch.Wait(3f);
            // 50,000 starting balance plus the 25,000 reward.
            Assert.Equal("75,000", Text("BalanceText"));
            Assert.Null(GameObject.Find("RaceWinAmount"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void DuringARaceTheCompetitionButtonOpensTheLeaderboardAndItsCloseButtonClosesIt()
        {
            Relaunch();
            server.SetRace("Pirates-Wolves");
            Launch.Wait(2f);

            Launch.Tap("CompetitionInfoButton");
            Launch.Wait(1f);
            Assert.Equal("Race", Text("RaceFullTitle"));
            Assert.Equal("100,000", Text("RaceFullPrizePool"));
            // The full leaderboard's timer shows the same text as the lobby's countdown.
            Assert.Equal(Text("CompetitionTime"), Text("RaceFullTimer"));
            Assert.Equal("1", Text("RaceFullRows/RaceLeaderboardRow(Clone)/RowRank"));
            Assert.Equal(A.j.afs(54840), Text("RaceFullRows/RaceLeaderboardRow(Clone)/RowName"));
            Launch.Tap("RacePrizesButton");
            // The prize labels are read right after the tap, with no wait.
            Assert.Equal("50,000", Text("RacePrize2"));

            Assert.True(Launch.Tap("RaceFullCloseButton"));
            Launch.Wait(1f);
            // Closing the leaderboard removes the lobby's race screen button as well.
            Assert.Null(GameObject.Find("RaceScreenButton"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ARaceMachineFromTheSwipePanelWelcomesThePlayerAndReportsEachSpinsScore()
        {
            EnterRaceMachine();
            // Entering a race machine opens the join popup, which names the race.
            Assert.Equal("YOU'VE JOINED THE RACE, Race", Text("RaceStartedDescription"));
            Assert.Equal("Race", Text("RaceSemiTitle"));
            Launch.Tap("RaceStartedCloseButton");
            Launch.Tap("RaceSemiExpandButton");
            Launch.Wait(1f);
            Assert.Equal("5,000,000", Text("RaceMaxBet"));

            // Clearing the requests first lets Single find only the update sent by this one spin.
            server.ClearRequests();
            Random.InitState(1);
            Launch.Tap("SpinButton");
            Launch.Wait(5f);

            ServerCall update = server.Requests.Single(r => r.Route == "race" && r.Fields["tag"] == "update");
            // Bet 1 on 9 lines gives a total bet of 9.
            Assert.Equal("9", update.Fields["totalBet"]);
            Assert.Equal(Text("WinLabel"), update.Fields["score"]);
            Assert.Equal(update.Fields["totalWins"], update.Fields["score"]);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void WhenTheRaceTimeRunsOutInARaceMachineItsBoardAndAPopupSayTheRaceEnded()
        {
            EnterRaceMachine(12);
            // With 12 s left and the race removed on the server, the 10 s wait is enough for the
            // board to show that it ended.
            server.SetRace(null);
            Launch.Wait(10f);

            Assert.NotNull(GameObject.Find("RaceEndedButton"));
            Assert.True(Launch.Tap("RaceEndedOkButton"));
            Launch.Wait(1f);
            Assert.Null(GameObject.Find("RaceEndedOkButton"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void WhenTheServerEndsTheRaceARaceMachineSaysTheRaceEnded()
        {
            EnterRaceMachine();
            Launch.Tap("RaceStartedCloseButton");
            server.SetRace(null);
            // 16 s covers one 15 s poll, the poll that finds the race gone.
            Launch.Wait(16f);

            Assert.NotNull(GameObject.Find("RaceEndedButton"));
            Assert.NotNull(GameObject.Find("RaceEndedOkButton"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void WhenTheConnectionDropsInARaceMachineTheBoardSaysSoUntilItComesBack()
        {
            EnterRaceMachine();
            Launch.Tap("RaceStartedCloseButton");
            server.SetFailure("race", true);
            // One poll fails within the 16 s wait, and the board switches to its disconnected
            // state.
            Launch.Wait(16f);

            Assert.NotNull(GameObject.Find("RaceDisconnectedButton"));
            Assert.True(Launch.Tap("RaceNoConnectionCloseButton"));
            server.SetFailure("race", false);
            Launch.Wait(16f);
            Assert.Null(GameObject.Find("RaceDisconnectedButton"));
            // After a successful poll the board returns to its minimized form.
            Assert.NotNull(GameObject.Find("RaceMinimizedExpandButton"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void BackFromARaceMachineTheLobbyKeepsTheRaceAndPaysItsReward()
        {
            EnterRaceMachine();
            Launch.Tap("RaceStartedCloseButton");
            // The reply is set only after entering, so the reward comes when the lobby opens
            // again.
            server.SetReply("race", "{\"resultOk\":0,\"reward\":\"25000\",\"sessionId\":\"second place\"}");
            Launch.Tap("LobbyButton");
            Launch.Wait(4f);

            Assert.Equal("25,000", Text("RaceWinAmount"));
            Launch.Tap("RaceWinCollectButton");
            Launch.Wait(3f);
            Assert.Equal("75,000", Text("BalanceText"));
            // Going back to the lobby keeps the one race manager and does not add a second.
            Assert.Single(Object.FindObjectsOfType<RaceManager>());
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ARaceEndsByItsClockWithThePlayersScoreOnItsBoardAndPaysItsPrizeBackInTheLobby()
        {
            EnterRaceMachine(60);
            Launch.Tap("RaceStartedCloseButton");
            Random.InitState(1);
            Launch.Tap("SpinButton");
            // The poll after the spin brings a scoreboard that includes the player's score.
            Launch.Wait(16f);
            // The next poll's scoreboard holds the score the spin reported.
            string score = server.Requests.Last(r => r.Route == "race" && r.Fields["tag"] == "update").Fields["score"];
            Assert.Equal(score, Text("RowScore"));

            // The entry wait plus 16 s and 45 s goes past the race's 60 seconds, so the clock ends
            // it.
            Launch.Wait(45f);
            Assert.NotNull(GameObject.Find("RaceEndedButton"));
            Launch.Tap("RaceEndedOkButton");
            Launch.Tap("LobbyButton");
            Launch.Wait(4f);
            // The player's score puts them in first place, and first place pays 100,000.
            Assert.Equal("100,000", Text("RaceWinAmount"));
            Assert.True(Launch.Tap("RaceWinCollectButton"));
            Launch.Wait(3f);
            // Seed 1's spin won 10 on the bet of 9; first place pays 100,000.
            Assert.Equal("150,001", Text("BalanceText"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheSelfTestPlaysARaceMachineClosingItsJoinPopupAndGoesBackToTheLobby()
        {
            Relaunch();
            server.SetRace("Pirates-Wolves");
            Launch.Wait(1f);
            IntegrationTest.Results.Clear();
            // Seed 8 makes the AI player pick the race's Pirates button.
            Random.InitState(8);
            new GameObject("TestRunner").AddComponent<TestRunner>();
            new GameObject("MachineAutomaticTest").AddComponent<MachineAutomaticTest>();
            // Waits at most 120 × 0.5 = 60 s for the AI player to leave the lobby for a machine.
            for (int i = 0; i < 120 && Object.FindObjectOfType<Lobby>() != null; i++)
            {
                Launch.Wait(0.5f);
            }
            // The self test closes the join popup on its own, so the check below finds the popup
            // gone only after the machine is left.
            Assert.Equal("Pirates", Object.FindObjectOfType<Machine>().getStageName());
            Assert.NotNull(GameObject.Find("RaceStartedCloseButton"));

            // Twenty spins, then the AI player leaves for the lobby.
            for (int i = 0; i < 120 && Object.FindObjectOfType<Machine>() != null; i++)
            {
                Launch.Wait(0.5f);
            }
            Assert.Equal(("MachineAutomaticTest", true), IntegrationTest.Results.First());
            Assert.Null(GameObject.Find("RaceStartedCloseButton"));
            // A report on each of the twenty spins, and the interval report on the 9th and 18th.
            Assert.Equal(22, server.Requests.Count(r => r.Route == "race" && r.Fields["tag"] == "update"));
            Assert.NotNull(Object.FindObjectOfType<Lobby>());
            Assert.Empty(EngineHost.Exceptions);
        }

        /// <summary>
        /// By default the race has an hour left, far longer than any test here runs; tests of the
        /// race's end pass a short time.
        /// </summary>
        private void EnterRaceMachine(int secondsLeft = 3600)
        {
            Relaunch();
            server.SetRace("Pirates-Wolves", secondsLeft);
            Launch.Wait(2f);
            // The race machine button is the clone the lobby adds while a race runs.
            Launch.Tap("RaceMachineButton(Clone)");
            Launch.Wait(3f);
        }
    }
}
