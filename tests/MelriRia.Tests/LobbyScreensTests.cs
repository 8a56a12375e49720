using System.Linq;
using Example;
using Facebook.Unity;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
    public class LobbyScreensTests : GameTest
    {
        /// <summary>
        /// The base starts the game under this app name; the one-second wait lets the lobby appear
        /// before the first tap.
        /// </summary>
        public LobbyScreensTests() : base("PandaSlots")
        {
            Launch.Wait(1f);
        }

        /// <summary>
        /// Reads the name of the sprite a tk2d sprite shows now, so an icon's on or off state can
        /// be checked by name; it throws if the object is not in the scene.
        /// </summary>
        private static string Sprite(string name)
        {
            return GameObject.Find(name).GetComponent<tk2dSprite>().CurrentSprite.name;
        }

        [Fact]
        public void SettingsTurnSoundAndNotificationsOnAndOffOpenTheSupportFormAndShowTheVersion()
        {
            Assert.True(Launch.Tap("SettingsButton"));
            Assert.Equal("V1.0", Text("VersionText"));
            Assert.Equal("BTN-On", Sprite("SoundIcon"));

            Launch.Tap("SoundButton");
            // Sound off is checked as the listener volume going from 1 to 0 and back, not only as
            // the icon changing.
            Assert.Equal(0f, AudioListener.volume);
            Assert.Equal("BTN-Off", Sprite("SoundIcon"));
            Launch.Tap("SoundButton");
            Assert.Equal(1f, AudioListener.volume);

            Launch.Tap("NotificationsButton");
            Assert.Equal("BTN-Off", Sprite("NotificationsIcon"));
            Assert.Equal("disabled", GameObject.Find("NotificationsManager").GetComponent<OneSignalHelper>().notificationState);
            // Turning them on again schedules the five collection reminders.
            var log = new System.Collections.Generic.List<string>();
            Application.logMessageReceived += (message, stack, type) => log.Add(message);
            Launch.Tap("NotificationsButton");
            Assert.Equal("BTN-On", Sprite("NotificationsIcon"));
            Assert.Equal(5, log.Count(line => line.StartsWith("Notification ")));

            Launch.Tap("ContactUsButton");
            Assert.Contains("Level 1", Text("ContactDetails"));
            Launch.Tap("ContactCloseButton");
            Launch.Tap("LogoutButton");
            Launch.Tap("SettingsCloseButton");

            // The sound button is gone once the settings are closed, which shows the panel closed.
            Assert.Null(GameObject.Find("SoundButton"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ConnectingToFacebookPaysTheRewardOnlyWhenTheSignInSucceeds()
        {
            Launch.Tap("FacebookButton");
            Assert.Equal("1,000", Text("FacebookRewardText"));
            // With no sign-in the connect tap closes the panel but pays nothing: the balance stays
            // at the starting 50,000.
            Launch.Tap("FacebookConnectButton");
            Assert.Null(GameObject.Find("FacebookConnectButton"));
            Assert.Equal("50,000", Text("BalanceText"));

            // After a test sign-in the same taps pay the 1,000 shown (50,000 to 51,000), remove
            // the Facebook button and send the sign-in token on the last fbfriends request; the
            // 2.5-second wait lets this finish.
            FB.SignInForTest("fb-42", "token-42");
            Launch.Tap("FacebookButton");
            Launch.Tap("FacebookConnectButton");
            Launch.Wait(2.5f);

            Assert.Equal("51,000", Text("BalanceText"));
            Assert.Null(GameObject.Find("FacebookButton"));
            Assert.Equal("token-42", server.Requests.Last(call => call.Route == "fbfriends").Fields["token"]);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheGameTakesTheDeviceLanguageOrFallsBackToItsOwn()
        {
            Assert.Equal(ResourceManager.sharedManager.getDeviceLanguageCode(), LocalizationManager.sharedManager.LoadedLanguage);
            int changes = 0;
            // Counts language-change events; switching the UI culture to fr-FR after launch raises
            // none, and the loaded language becomes the code asserted below.
            ResourceManager.sharedManager.onLanguageChange += delegate { changes++; };
            System.Globalization.CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo("fr-FR");
            Launch.Wait(0.5f);

            Assert.Equal(0, changes);
            Assert.Equal("afs94115", LocalizationManager.sharedManager.LoadedLanguage);
        }

        [Fact]
        public void TheBackKeyAsksBeforeLeavingAndPausesTheGameMeanwhile()
        {
            // Escape opens a confirm dialog and sets the time scale to 0. DialogButton2 restores 1
            // without quitting; DialogButton1 requests a quit.
            EngineHost.PressKey(KeyCode.Escape);
            Launch.Wait(0.1f);
            Assert.Equal("2125", Text("DialogMessage"));
            Assert.Equal(0f, Time.timeScale);

            Launch.Tap("DialogButton2");
            Assert.Equal(1f, Time.timeScale);
            Assert.False(EngineHost.QuitRequested);

            EngineHost.PressKey(KeyCode.Escape);
            Launch.Wait(0.1f);
            Launch.Tap("DialogButton1");
            Assert.True(EngineHost.QuitRequested);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void WithNoAdToShowInterstitialsAndMoreGamesShowNothing()
        {
            // No ad replies were set, so dismissing the back-key dialog and opening more games
            // shows neither the interstitial nor the more-games screen.
            EngineHost.PressKey(KeyCode.Escape);
            Launch.Wait(0.5f);
            Launch.Tap("DialogButton2");
            Launch.Tap("MoreGamesButton");
            Launch.Wait(0.5f);

            Assert.Null(GameObject.Find("InterstitialCloseButton"));
            Assert.Null(GameObject.Find("MoreGamesCloseButton"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ThePremiumStoreButtonOpensThePremiumPacks()
        {
            Assert.True(Launch.Tap("PremiumStoreButton"));
            Launch.Wait(1f);
            Assert.Null(GameObject.Find("HorizontalOffers"));
            Assert.Equal("$4.99", Text("OneClickPacks/OneClickPack1/Price"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheLaunchShowsTheInterstitialOnceTheServerHasAnsweredThatAdsMayShow()
        {
            Dispose();
            // The replies are set in the callback given to Start, so they are in place for the
            // launch's own ad queries, unlike the next test, which sets them on a running game.
            server = Launch.Start(dataFolder, "PandaSlots", started =>
            {
                started.SetReply("ads/url", "{\"success\":true,\"url\":\"" + started.ImageUrl + "\"}");
                started.SetReply("ads/should_display", "{\"success\":true,\"display\":true}");
            });
            Launch.Wait(1f);
            Assert.True(Launch.Tap("InterstitialCloseButton"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void AnOfferedInterstitialAndMoreGamesFeedShowTheirScreensUntilClosed()
        {
            server.SetReply("ads/url", "{\"success\":true,\"url\":\"" + server.ImageUrl + "\"}");
            server.SetReply("ads/should_display", "{\"success\":true,\"display\":true}");
            server.SetReply("ads/moregames", "{\"success\":true,\"background\":\"" + server.ImageUrl + "\",\"games\":[{\"image_url\":\"" + server.ImageUrl + "\",\"link\":\"market://a\"},{\"image_url\":\"" + server.ImageUrl + "\",\"link\":\"market://b\"}]}");
            // The game is already running, so a fresh player is used to make the ad manager fetch
            // the ad URL, the display flag and the more-games feed; the feed's two games give
            // tiles up to MoreGamesTile2.
            Player player = new Player();
            AdManager.instance.LoadAdUrl(player);
            AdManager.instance.LoadShouldDisplayAds(player);
            AdManager.instance.preFetchMoreGames(player);
            Launch.Wait(0.5f);

            EngineHost.PressKey(KeyCode.Escape);
            Launch.Wait(0.5f);
            Assert.True(Launch.Tap("InterstitialCloseButton"));
            Launch.Tap("DialogButton2");
            Launch.Tap("MoreGamesButton");
            Launch.Wait(1f);

            Assert.NotNull(GameObject.Find("MoreGamesTile2"));
            Assert.True(Launch.Tap("MoreGamesCloseButton"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheLoadingOverlayShowsItsTextUntilStoppedOrTimedOut()
        {
            // The overlay is started with a 3-second limit: stopLoading removes its text within
            // 0.1 s, and without it the text is gone after 3.5 s.
            LoadingManager.sharedManager().startLoading(3f, "Submitting Email");
            Launch.Wait(0.5f);
            Assert.Equal("Submitting Email", Text("LoadingText"));
            LoadingManager.sharedManager().stopLoading();
            Launch.Wait(0.1f);
            Assert.Null(GameObject.Find("LoadingText"));

            LoadingManager.sharedManager().startLoading(3f, "Loading...");
            Launch.Wait(3.5f);
            Assert.Null(GameObject.Find("LoadingText"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheFifthRatedEventInAMachinePromptsAndRatingStopsThePrompts()
        {
            Launch.Tap("WolvesButton");
            Launch.Wait(1f);

            // Machine logs an event after each big win; the fifth prompts through the rate screen,
            // and the sixth, while that prompt waits for its answer, asks nothing more.
            for (int i = 0; i < 6; i++) UniRate.Instance.LogEvent(true);
            // The rate screen from the fifth event stays open until its button is tapped.
            Launch.Wait(1f);
            Assert.True(Launch.Tap("RateButton"));
            Launch.Wait(1f);

            Assert.Null(GameObject.Find("RateButton"));
            // After rating, another event prompts nothing.
            UniRate.Instance.LogEvent(true);
            Launch.Wait(1f);
            Assert.Null(GameObject.Find("RateButton"));
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
