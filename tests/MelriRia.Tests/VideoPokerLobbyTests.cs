/*
 * Tests of the Video Poker lobby scene, which GameTest starts with "VideoPoker". The first checks
 * the screen as it opens: the stage name, a balance of 50,000, level 1 and the Jacks or Better
 * table's entry. The second opens that table, goes back through its home button and checks that
 * ads still come up in the lobby afterwards.
 */
using Example;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
    public class VideoPokerLobbyTests : GameTest
    {
        public VideoPokerLobbyTests() : base("VideoPoker")
        {
        }

        [Fact]
        public void TheLobbyShowsTheBalanceLevelAndTables()
        {
            Launch.Wait(1f);

            Assert.Empty(EngineHost.Exceptions);
            Assert.Equal("VideoPokerLobby", AppEnvironment.instance.getStageName());
            Assert.Equal("50,000", Text("BalanceText"));
            Assert.Equal("1", Text("LevelLabel"));
            Assert.NotNull(GameObject.Find("JacksOrBetter"));
        }

        [Fact]
        public void TappingTheTableOpensItAndItsHomeButtonReturnsToTheLobbyWhichShowsAdsAgain()
        {
            // Both replies must be set before the two loads, because the final
            // InterstitialCloseButton check depends on the ad URL and on a display flag of true.
            server.SetReply("ads/url", "{\"success\":true,\"url\":\"" + server.ImageUrl + "\"}");
            server.SetReply("ads/should_display", "{\"success\":true,\"display\":true}");
            AdManager.instance.LoadAdUrl(new Player());
            AdManager.instance.LoadShouldDisplayAds(new Player());
            Launch.Wait(1f);
            Assert.True(Launch.Tap("JacksOrBetter"));
            Launch.Wait(1f);

            Assert.Equal("JacksOrBetter", AppEnvironment.instance.getStageName());
            Assert.NotNull(GameObject.FindObjectOfType<VideoPokerService>());
            Assert.Equal("50,000", Text("BalanceText"));

            Assert.True(Launch.Tap("HomeButton"));
            Launch.Wait(1f);

            Assert.Empty(EngineHost.Exceptions);
            Assert.Equal("VideoPokerLobby", AppEnvironment.instance.getStageName());
            Assert.Equal("50,000", Text("BalanceText"));
            // Escape in the lobby brings up the interstitial here, which shows the ad state
            // survived the trip through the table.
            Launch.Key("Escape");
            Launch.Wait(0.5f);
            Assert.NotNull(GameObject.Find("InterstitialCloseButton"));
        }
    }
}
