// Stand-in for the game's server: the routes the game calls and their default replies.
using System;
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace GameServer
{
    /// <summary>
    /// Route -> handler table. Each default is the smallest reply that the game's own parser
    /// (named above each route) accepts and acts on: default economy values, the regular store
    /// with its packs, no gift, no race, no offer, no server odds. Names the game hides behind
    /// A.j.afs(n) appear as the opaque key "afs" + n. Handlers run under the server's lock.
    /// </summary>
    internal sealed class GameRoutes
    {
        private const string Ok = """{"success":true}""";
        private const string NotOk = """{"success":false}""";
        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        private readonly string imageUrl;
        private readonly Dictionary<string, Dictionary<string, string>> prefsByDevice = new Dictionary<string, Dictionary<string, string>>();
        private readonly HashSet<string> emails = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly Func<double> clock;
        private string raceMachines;
        private double raceEndsAt;
        private int raceNumber;
        // What the game last reported in "update" (score, totalBet, totalWins); null before it does.
        private IReadOnlyDictionary<string, string> raceReport;
        private bool raceRewardDue;
        private static readonly string[] RacePrizes = { "100000", "50000", "25000" };

        /// <summary>clock: seconds on the host's clock, by which a race's time runs down.</summary>
        public GameRoutes(string imageUrl, Func<double> clock)
        {
            this.imageUrl = imageUrl;
            this.clock = clock;
            Handlers = new Dictionary<string, Func<IReadOnlyDictionary<string, string>, string>>
            {
                // AppSettingsManager.onModifiersReceived: the values of setDefaultValues.
                ["get/app/modifiers"] = _ => Modifiers,
                // CoinStoreService.LoadDailySale: the regular store and the game's six default packs;
                // the apps that sell premium coins (by app_id) get the combined store with the same packs.
                ["buycoins"] = fields => PremiumCoinApps.Contains(Field(fields, "app_id")) ? CombinedStore() : CoinStore,
                // SpecialGiftService.checkForSpecialGift (SpecialGiftScreen.cs): no gift.
                ["specialgift"] = _ => """{"active":false}""",
                // FacebookManager.getFacebookDetails: the reply is only logged.
                ["fbfriends"] = _ => Ok,
                // PurchaseValidator.validatePurchase: a purchase with a receipt is valid.
                ["inAppRoute_payLoad"] = fields => Serialize(new { data = Field(fields, "receipt").Length > 0 }),
                // DynamicNoMoreCoins.responseHandler: a good reply with no packs, so no offer shows.
                ["inAppPack_payload"] = _ => Serialize(new { success = true, data = new object[0], imageUrl, title = "PLEASE HELP!" }),
                // EmailPromotionScreen.onSubmit: an address with "@" is valid once; then duplicateEmail.
                ["submitEmail"] = SubmitEmail,
                // RaceManager: pollCompetitionInformation (tag getInfo), sendCompetitionUpdate
                // (update), checkForReward (reward).
                ["race"] = fields => Race(Field(fields, "tag"), fields),
                // OddService.onResponse: an explicit false flag keeps the machine's default odds.
                ["afs64979"] = _ => """{"afs65128":false}""",
                // Missing managers, written to these replies.
                ["prefs/load"] = fields => LoadPrefs(Field(fields, "device_id")),
                ["prefs/save"] = fields => SavePrefs(Field(fields, "device_id"), Field(fields, "prefs")),
                ["ads/url"] = _ => """{"success":true,"url":""}""",
                ["ads/should_display"] = _ => """{"success":true,"display":false}""",
                ["ads/moregames"] = _ => """{"success":true,"games":[]}""",
                ["featured"] = _ => """{"success":true,"machine":""}""",
                ["banners"] = _ => """{"success":true,"banners":[]}""",
                ["promotions"] = _ => """{"success":true,"promotions":[]}""",
            };
        }

        public IReadOnlyDictionary<string, Func<IReadOnlyDictionary<string, string>, string>> Handlers { get; }

        private const string Modifiers = """
            {"success":true,
             "appModifiersInfo":{"hourly_bonus_base_amount_value":500,"hourly_bonus_level_rise":20,"hourly_bonus_collect_interval":3,
              "hourly_coin_store_bonus_base_amount_value":500,"hourly_coin_store_bonus_level_rise":20,"hourly_coin_store_bonus_collect_interval":6,
              "level_up_base_needed_score_factor":200,"level_up_needed_score_pow":3,"level_up_base_reward":300,"level_up_reward_rise":50,
              "level_up_reward_divider":100,"multiplier_of_base_score_factor_for_leveling":1},
             "completeBetUnlockDictionary":[{"1":1},{"2":5},{"3":10},{"4":20},{"5":50},{"7":100},{"9":200},{"13":500},{"16":1000},
              {"20":2000},{"25":5000},{"35":10000},{"50":25000},{"70":50000},{"100":100000},{"200":500000},{"300":1000000},{"400":5000000}],
             "completePremiumBetList":[1,3,5,10,15,20,30,40,50,75,100]}
            """;

        // "dollars" is the pack's paid coins and "free" its bonus coins; pack1 is the dearest pack.
        // The premium packs keep the game's own defaults.
        private const string CoinStore = """
            {"store_type":"RegularStore","sale_id":"0",
             "pack":{"pack1":{"dollars":500000,"free":3500000,"display_properties":[]},
              "pack2":{"dollars":250000,"free":1250000,"display_properties":[]},
              "pack3":{"dollars":100000,"free":400000,"display_properties":[]},
              "pack4":{"dollars":50000,"free":150000,"display_properties":[]},
              "pack5":{"dollars":25000,"free":50000,"display_properties":[]},
              "pack6":{"dollars":5000,"free":5000,"display_properties":[]}},
             "premium_pack":{}}
            """;

        // Video Poker's APP_ID (src/Resources/VideoPoker/GameConfig.json).
        private const string VideoPokerAppId = "melriria.videopoker";
        // The APP_IDs of the apps with premium coins: Video Poker, Panda Slots (its premium store) and Turbo Slots (Emperors).
        private static readonly HashSet<string> PremiumCoinApps = new HashSet<string> { VideoPokerAppId, "melriria.pandaslots", "melriria.slots" };

        // CoinStoreManager.parseCombinedStoreData: the three store images and the DisplayOptions the
        // combined store's tabs draw (CombinedCoinStore.Construct), each at its own blank image URL.
        private string CombinedStore()
        {
            string images = imageUrl.Substring(0, imageUrl.LastIndexOf('/') + 1);
            string promotion = Serialize(new
            {
                RegularStore = images + "regular.png",
                HorizontalStore = images + "horizontal.png",
                OneClickStore = images + "oneclick.png",
                DisplayOptions = new { BarBackground = images + "bar.png", BarSelector = images + "selector.png", OneClickBackground = images + "oneclickbackground.png" },
            });
            return CoinStore.Replace("\"RegularStore\",", "\"CombinedStore\",\"promotion_data\":" + promotion + ",");
        }

        /// <summary>Null machines: no race running. A new race starts with an empty scoreboard.</summary>
        public void SetRace(string machines, int secondsLeft)
        {
            raceMachines = machines;
            raceEndsAt = clock() + secondsLeft;
            raceNumber++;
            raceReport = null;
            raceRewardDue = false;
        }

        // Note the inverted name: is_race_active true tells the game there is no race. A race
        // whose time has run out ends; its reward is then due once, if the player took part.
        private string Race(string tag, IReadOnlyDictionary<string, string> fields)
        {
            if (raceMachines != null && clock() >= raceEndsAt)
            {
                raceMachines = null;
                raceRewardDue = raceReport != null;
            }
            switch (tag)
            {
                case "getInfo": return raceMachines == null ? """{"is_race_active":true}""" : RunningRace();
                case "update":
                    if (raceMachines != null) raceReport = fields;
                    return """{"resultOk":true}""";
                case "reward":
                    if (!raceRewardDue) return """{"resultOk":1}""";
                    raceRewardDue = false;
                    // The player is alone on the scoreboard: first place.
                    return Serialize(new { resultOk = 0, reward = RacePrizes[0], sessionId = "race" + raceNumber, race_id = "race" + raceNumber });
                default: return """{"resultOk":false}""";
            }
        }

        // Every field pollCompetitionInformation requires; the player alone on the scoreboard,
        // with what the game reported.
        private string RunningRace()
        {
            return Serialize(new
            {
                id = "race" + raceNumber,
                formattedtitle = "Race",
                description = "Race",
                pandaType = "collect_coins",
                pandaReward = RacePrizes,
                secondsUntilChallengeEnds = (int)Math.Ceiling(raceEndsAt - clock()),
                frequencyOfUpdatesInSeconds = 15,
                machines = raceMachines,
                minimumMachineBetForEntry = 1,
                maximumMachineBetForEntry = 5000000,
                scoreboard = new[]
                {
                    new { id = 1, name = "Player", score = Reported("score"), totalBet = Reported("totalBet"), totalWins = Reported("totalWins"), isafp = true, image = imageUrl, country_flag = imageUrl },
                },
            });
        }

        private string SubmitEmail(IReadOnlyDictionary<string, string> fields)
        {
            string email = Field(fields, "email").Trim();
            bool empty = email.Length == 0;
            bool duplicate = emails.Contains(email);
            bool valid = !empty && !duplicate && email.IndexOf('@') > 0;
            if (valid) emails.Add(email);
            return Serialize(new { validEmail = valid, duplicateEmail = duplicate, emptyContact = empty });
        }

        private string LoadPrefs(string deviceId)
        {
            Dictionary<string, string> prefs;
            prefsByDevice.TryGetValue(deviceId, out prefs);
            return Serialize(new { success = true, prefs = prefs ?? new Dictionary<string, string>() });
        }

        // prefs is a JSON object of key -> string value; it replaces what the device saved before.
        private string SavePrefs(string deviceId, string prefsJson)
        {
            if (deviceId.Length == 0) return NotOk;
            Dictionary<string, string> prefs = new Dictionary<string, string>();
            try
            {
                using (JsonDocument document = JsonDocument.Parse(prefsJson))
                {
                    if (document.RootElement.ValueKind != JsonValueKind.Object) return NotOk;
                    foreach (JsonProperty property in document.RootElement.EnumerateObject())
                    {
                        JsonElement value = property.Value;
                        prefs[property.Name] = value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText();
                    }
                }
            }
            catch (JsonException)
            {
                return NotOk;
            }
            prefsByDevice[deviceId] = prefs;
            return Ok;
        }

        private string Reported(string name)
        {
            return raceReport == null || Field(raceReport, name).Length == 0 ? "0" : Field(raceReport, name);
        }

        private static string Field(IReadOnlyDictionary<string, string> fields, string name)
        {
            string value;
            return fields.TryGetValue(name, out value) ? value : "";
        }

        private static string Serialize(object reply)
        {
            return JsonSerializer.Serialize(reply, JsonOptions);
        }
    }
}
