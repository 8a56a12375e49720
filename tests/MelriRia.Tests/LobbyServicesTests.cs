/*
 * Exercises the Panda Slots lobby that the constructor launches, and records every Unity log
 * message so notification scheduling can be checked by its text. Server behaviour is steered per
 * route with SetReply and SetFailure before the lobby reads it. That is why a change of reply is
 * followed by ReopenLobby, SyncFromServer or a relaunch; a reply set afterwards is only seen on
 * the next load. StartApp relaunches under another app name on the same data folder. PlayedLast
 * writes the daily-bonus dates straight into the stored preferences ahead of such a relaunch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
    /// <summary>
    /// The lobby's services: the hourly and coin-store bonuses, the daily bonus, level progress,
    /// what's new, banners, the bonus hint, the gold jackpot, the featured machine and the
    /// server-tuned economy.
    /// </summary>
    public class LobbyServicesTests : GameTest
    {
        /// <summary>
        /// Server-tuned economy reply. With it, the hourly test expects 1,200 more than the
        /// starting 50,000 at level 3 and a next collect within the hour. The level test expects
        /// getLevelUpBonus(2) to be 1020.
        /// </summary>
        private const string ECONOMY = "{\"success\":true,\"appModifiersInfo\":{\"hourly_bonus_base_amount_value\":1000,\"hourly_bonus_level_rise\":100,"
            + "\"hourly_bonus_collect_interval\":1,\"level_up_base_needed_score_factor\":100,\"level_up_base_reward\":1000,\"level_up_reward_rise\":10}}";

        /// <summary>
        /// Filled by the handler added in the constructor and never cleared, so it also holds the
        /// messages written during the launch.
        /// </summary>
        private readonly List<string> log = new List<string>();

        public LobbyServicesTests() : base("PandaSlots")
        {
            // Attached before the first wait so that launch-time messages are captured too.
            Application.logMessageReceived += (message, stack, type) => log.Add(message);
            Launch.Wait(1f);
        }

        [Fact]
        public void TheHourlyBonusPaysTheServersAmountForTheLevelAndSchedulesTheReminders()
        {
            // The coins effect must be present while the bonus can be collected; after the collect
            // it is expected to be gone.
            Assert.NotNull(GameObject.Find("BottomBar/BonusCoinsEffect(Clone)"));
            server.SetReply("get/app/modifiers", ECONOMY);
            // Level 3 comes from the server and the lobby is rebuilt, so the collect amount is
            // taken from ECONOMY for that level rather than from the launch defaults.
            SyncFromServer("\"level\":\"3\"");
            ReopenLobby();

            Assert.True(Launch.Tap("CollectButton"));
            Launch.Wait(4f);

            Assert.Equal("51,200", Text("BalanceText"));
            Assert.StartsWith("00:59:", Text("CollectTime"));
            // A second tap inside the one-hour interval must pay nothing: the balance stays at
            // 51,200.
            Launch.Tap("CollectButton");
            Launch.Wait(0.5f);
            Assert.Equal("51,200", Text("BalanceText"));
            Assert.Null(GameObject.Find("BonusCoinsEffect(Clone)"));
            // Only lines starting with "Notification " count. Five reminders are expected, the
            // first one hour ahead (3600 s) and the last one week ahead (604800 s).
            string[] reminders = log.Where(line => line.StartsWith("Notification ")).ToArray();
            Assert.Equal(5, reminders.Length);
            Assert.Contains(" in 3600s", reminders[0]);
            Assert.Contains(" in 604800s", reminders[4]);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ABonusDateFartherThanOneIntervalAwayCanBeCollectedAgainAndAFailedFetchRestoresTheDefaults()
        {
            // Collected under the default interval, the next collect date lies farther ahead than
            // ECONOMY's one-hour interval. The test expects that case to allow collecting again.
            Launch.Tap("CollectButton");
            Launch.Wait(1f);
            Assert.False(AppEnvironment.instance.canCollect());
            server.SetReply("get/app/modifiers", ECONOMY);
            ReopenLobby();

            Assert.True(AppEnvironment.instance.canCollect());

            // A failing modifiers fetch must bring back the defaults: no collect, 500 at level 1,
            // and 200 points needed at level 1.
            server.SetFailure("get/app/modifiers", true);
            ReopenLobby();
            Assert.False(AppEnvironment.instance.canCollect());
            Assert.Equal(500, AppEnvironment.instance.getCollectAmountForLevel(1));
            Assert.Equal(200d, LevelComponent.getLevelUpNeededScore(1));
        }

        [Fact]
        public void TheCoinStoreBonusHidesTheStoresIndicatorAndPaysItsAmount()
        {
            // The reference is kept because GameObject.Find does not return inactive objects, so
            // the hidden indicator could not be looked up again after the collect.
            GameObject indication = GameObject.Find("StoreButton/CoinStoreCollectIndication");
            Assert.NotNull(indication);
            Assert.NotNull(GameObject.Find("CoinStoreCollectIndication/FirstTimeHint"));

            AppEnvironment.instance.CollectCoinStoreBonus();
            Launch.Wait(1.5f);
            Assert.False(indication.activeSelf);
            // The coin-store bonus schedules notification 5 six hours ahead (21600 s).
            Assert.Contains(log, line => line.StartsWith("Notification 5 ") && line.Contains(" in 21600s"));

            // The balance is read after the lobby is rebuilt: 50,000 plus the 500 bonus.
            ReopenLobby();
            Assert.Equal("50,500", Text("BalanceText"));
            Assert.False(AppEnvironment.instance.canCollectCoinStoreBonus());
        }

        [Fact]
        public void TheLobbyShowsTheLevelAndProgressOfTheServersLevelUpScore()
        {
            // Under the default economy, level 2 with score 700 shows 50%. After ECONOMY is
            // loaded, level 1 with score 100 is expected to show 100%.
            SyncFromServer("\"level\":\"2\",\"score\":\"700\"");
            Assert.Equal("2", Text("LevelLabel"));
            Assert.Equal("50%", Text("LevelProgressLabel"));

            server.SetReply("get/app/modifiers", ECONOMY);
            ReopenLobby();
            SyncFromServer("\"level\":\"1\",\"score\":\"100\"");
            Assert.Equal("100%", Text("LevelProgressLabel"));
            Assert.Equal(1020L, LevelComponent.getLevelUpBonus(2));
        }

        [Fact]
        public void TheGoldJackpotRisesOnTheProgressiveMachinesButton()
        {
            Launch.Tap("NextPageButton");
            Launch.Wait(1.5f);
            // Separators are stripped before parsing. Over the next 4.1 seconds the assertion
            // expects the jackpot to rise by exactly 40.
            long before = long.Parse(Text("BambooButton/JackpotText").Replace(",", ""));
            Launch.Wait(4.1f);

            Assert.Equal(before + 40, long.Parse(Text("BambooButton/JackpotText").Replace(",", "")));
        }

        [Fact]
        public void TheServersFeaturedMachineIsShownUnlockedAndKept()
        {
            // Set before the lobby is rebuilt, since the lobby asks for the featured machine while
            // it is being built.
            server.SetReply("featured", "{\"success\":true,\"machine\":\"Pirates\"}");
            ReopenLobby();

            Assert.Equal("Pirates_Image", GameObject.Find("FeaturedMachine").GetComponent<tk2dSprite>().CurrentSprite.name);
            Assert.Null(GameObject.Find("PiratesButton/Lock"));

            Relaunch();
            Launch.Wait(1f);
            Assert.Equal("Pirates", GameObject.Find("FeaturedMachine").GetComponent<PandaSlotsLobbyMachineButton>().machineName);
            Assert.Equal("Pirates_Image", GameObject.Find("FeaturedMachine").GetComponent<tk2dSprite>().CurrentSprite.name);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheDailyBonusPaysTheHourlyBonusForEachDayOfTheRun()
        {
            // VideoPoker shows the daily bonus. Day 1 pays 500 and day 3 is expected to pay 1,500.
            StartApp("VideoPoker");
            Assert.Equal("1", Text("DailyBonusDay"));
            Assert.Equal("500", Text("DailyBonusAmount"));
            Assert.True(Launch.Tap("DailyBonusCollectButton"));
            Launch.Wait(2.5f);
            Assert.Equal("50,500", Text("BalanceText"));
            Assert.Null(GameObject.Find("DailyBonusOverlayGUI(Clone)"));

            // A relaunch on the same day must not offer the daily bonus again.
            StartApp("VideoPoker");
            Assert.Null(GameObject.Find("DailyBonusOverlayGUI(Clone)"));

            // Last played yesterday with a 2-day run continues to day 3. Last played two days ago
            // restarts at day 1.
            PlayedLast(DateTime.Now.AddDays(-1), 2);
            StartApp("VideoPoker");
            Assert.Equal("3", Text("DailyBonusDay"));
            Assert.Equal("1,500", Text("DailyBonusAmount"));

            PlayedLast(DateTime.Now.AddDays(-2), 3);
            StartApp("VideoPoker");
            Assert.Equal("1", Text("DailyBonusDay"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void WhatsNewShowsOnceAfterAVersionChangeAndTheLobbyAsksForItsBanners()
        {
            StartApp("VideoPoker");
            Assert.Null(GameObject.Find("WhatsNewScreen(Clone)"));
            Assert.Contains(server.Requests, call => call.Route == "banners");

            // An older stored version makes the next launch show the what's-new screen once; the
            // launch after it must not show it.
            PlayerPreferencesWriter.SetString(GameData.LAST_PLAYED_APP_VERSION, "0.9");
            StartApp("VideoPoker");
            Assert.True(Launch.Tap("WhatsNewCloseButton"));
            Assert.Null(GameObject.Find("WhatsNewScreen(Clone)"));

            StartApp("VideoPoker");
            Assert.Null(GameObject.Find("WhatsNewScreen(Clone)"));
            Assert.Empty(EngineHost.Exceptions);
        }

        /// <summary>
        /// Like Relaunch, but with a chosen app name. The data folder and its stored preferences
        /// carry over.
        /// </summary>
        private void StartApp(string app)
        {
            Dispose();
            server = Launch.Start(dataFolder, app);
            Launch.Wait(1f);
        }

        private void ReopenLobby()
        {
            // Rebuilding the first stage makes the lobby read the server's current replies again,
            // without restarting the engine.
            AppEnvironment.instance.ReplaceStage(GameConfig.data.FIRST_STAGE, StageOpenTriggerType.OpenedFromAnotherStage);
            Launch.Wait(1f);
        }

        private void SyncFromServer(string prefs)
        {
            // The caller passes the inner JSON members, for example "level":"3", and this wraps
            // them into a successful prefs reply.
            server.SetReply("prefs/load", "{\"success\":true,\"prefs\":{" + prefs + "}}");
            AppEnvironment.instance.syncPlayerPrefs();
            Launch.Wait(1f);
        }

        private static void PlayedLast(DateTime date, int days)
        {
            // The date is stored as the string form of DateTime.ToBinary.
            PlayerPreferencesWriter.SetString(GameData.LAST_PLAYED_DATE_ENTRY_TAG, date.ToBinary().ToString());
            PlayerPreferencesWriter.SetInt(GameData.CONCURRENT_DAYS_PLAYED_ENTRY_TAG, days);
        }
    }
}
