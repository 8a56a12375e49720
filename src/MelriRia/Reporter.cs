/*
 * Builds the common key-value payload that identifies the player, device and app. It produces
 * either a string dictionary for reports or the fields of a new ServerRequest, such as the one
 * AppSettingsManager sends for modifiers. makeStandardReport and getStandardServerRequest gather
 * the same core values, and the dictionary also carries the OS version and the advertising and
 * vendor identifiers. The other builders start from one of these two and add spin details or
 * caller parameters, and the tag constants are plain strings exposed for other code.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MelriRia
{
    public class Reporter
    {
        public const string kRaceRequestUrlSuffix = "race";

        /// <summary>
        /// These private key names equal the literals used below. The methods write literals rather
        /// than these constants, so renaming a key means editing both places.
        /// </summary>
        private const string BALANCE_KEY = "balance";

        private const string PREMIUM_BALANCE_KEY = "premium_balance";

        private const string DEVICE_ID_KEY = "device_id";

        private const string PLATFORM_KEY = "platform";

        private const string LEVEL_KEY = "level";

        private const string APP_ID_KEY = "app_id";

        private const string APP_VERSION_KEY = "app_version";

        private const string WIN_AMOUNT_KEY = "win_amount";

        private const string TOTAL_BET_KEY = "total_bet";

        private const string LINES_KEY = "lines";

        private const string ODDS_ID_KEY = "odds_id";

        private const string OS_VERSION_KEY = "os_version";

        private const string DEVICE_MODEL_KEY = "device_model";

        private const string DEVICE_UNIQUE_ID_KEY = "device_unique_id";

        private const string STAGE_NAME_KEY = "stage_name";

        private const string ADVERTISING_ID_KEY = "advertising_id";

        private const string VENDOR_ID_KEY = "vendor_id";

        private const string FBID_KEY = "fbid";

        private const string SPIN_TAG_KEY = "spin_tag";

        /// <summary>
        /// These spin tags are lowercase, unlike the upper-case event tags that follow. TAG_RACE
        /// has the same text as kRaceRequestUrlSuffix.
        /// </summary>
        public const string TAG_SPIN = "spin";

        public const string TAG_GAMBLE = "gamble";

        public const string TAG_RACE = "race";

        public const string SPIN_EVENT_TAG = "SPIN";

        public const string NO_MORE_COINS_EVENT_TAG = "NO_MORE_COINS";

        public const string BONUS_EVENT_TAG = "BONUS";

        public const string SCATTER_EVENT_TAG = "SCATTER";

        public const string CHOSEN_SCATTER_EVENT_TAG = "CHOSEN_SCATTER";

        public const string BIG_WIN_EVENT_TAG = "BIG_WIN";

        public const string JACKPOT_EVENT_TAG = "JACKPOT";

        public const string LEVEL_UP_EVENT_TAG = "LEVEL_UP";

        public const string MYSTERY_BOX_EVENT_TAG = "MYSTERY_BOX";

        public const string FLYING_SACK_EVENT_TAG = "FLYING_SACK";

        public const string MORE_GAMES_OPENED_EVENT_TAG = "MORE_GAMES_OPENED";

        public const string MORE_GAMES_EVENT_TAG = "MORE_GAMES";

        public const string SESSION_START_EVENT_TAG = "SESSION_START";

        public const string PURCHASE_EVENT = "PURCHASE";

        public const string MANUAL_STOP_SPIN_EVENT_TAG = "MANUAL_STOP_SPIN";

        public const string SPIN_SPEED_CHANGED_EVENT_TAG = "SPIN_SPEED_CHANGED";

        public const string MAX_BET_PRESSED_EVENT_TAG = "MAX_BET_PRESSED";

        public const string AUTO_SPIN_EVENT_TAG = "AUTO_SPIN";

        public const string DOUBLE_UP_EVENT_TAG = "DOUBLE_UP";

        public const string HOURLY_COLLECT = "HOURLY_COLLECT";

        public const string HOURLY_COIN_STORE_COLLECT = "HOURLY_COIN_STORE_COLLECT";

        public const string GAMBLE_PRESSED = "GAMBLE_PRESSED";

        public const string WILD_DRAGON_EVENT_TAG = "WILD_DRAGON";

        public const string PUZZLE_EVENT_TAG = "PUZZLE";

        public const string COIN_RAIN_EVENT_TAG = "COIN_RAIN";

        public const string GENIE_EVENT_TAG = "GENIE_EVENT";

        public const string DOWNLOAD_FAILED = "DOWNLOAD_FAILED";

        public const string INTERSTITIAL_CALLED_EVENT_TAG = "INTERSTITIAL_CALLED";

        public const string INTERSTITIAL_SHOWN_EVENT_TAG = "INTERSTITIAL_SHOWN";

        public const string INTERSTITIAL_CLICKED_EVENT_TAG = "INTERSTITIAL_CLICKED";

        public const string SLIDING_OFFER_SHOWN_EVENT_TAG = "SLIDING_OFFER_SHOWN";

        public const string SLIDING_OFFER_CALLED_EVENT_TAG = "SLIDING_OFFER_CALLED";

        public const string SLIDING_OFFER_CLICKED_EVENT_TAG = "SLIDING_OFFER_CLICKED";

        public const string FACEBOOK_LOGIN_EVENT_TAG = "FACEBOOK_LOGIN";

        public const string FACEBOOK_LOGOUT_EVENT_TAG = "FACEBOOK_LOGOUT";

        public const string FACEBOOK_INVITE_EVENT_TAG = "FACEBOOK_INVITE";

        public const string RACE_DISPLAY_INTERACTION = "RACE_DISPLAY_INTERACTION";

        public const string SYNC_FROM_SERVER_EVENT_TAG = "SYNC_FROM_SERVER";

        public const string SINGLEPACK_SLIDER_OPENED_EVENT_TAG = "SINGLEPACK_SLIDER_OPENED";

        public const string SINGLEPACK_SLIDER_CLICKED_EVENT_TAG = "SINGLEPACK_SLIDER_CLICKED";

        public const string SINGLEPACK_PROMOTION_SHOWN_EVENT_TAG = "SINGLEPACK_PROMOTION_SHOWN";
        
        public const string SINGLEPACK_PROMOTION_CLICKED_EVENT_TAG = "SINGLEPACK_PROMOTION_CLICKED";
        
        public const string COIN_STORE_OPEN_EVENT_TAG = "COIN_STORE_OPEN";
        
        public const string COIN_STORE_BUY_PRESS_EVENT_TAG = "COIN_STORE_BUY_PRESS";

        /// <summary>
        /// Unlike the event tags around it, this value is a lowercase field-style key.
        /// </summary>
        public const string DEVICE_LANGUAGE = "device_language";

        public const string COIN_STORE_PLACEMENT = "COIN_STORE";

        public const string SOLITAIRE_NEW_GAME_EVENT_TAG = "SOLITAIRE_NEW_GAME";

        public const string POKER_RESULT_EVENT_TAG = "POKER_RESULT";

        public Reporter()
        {
            
        }

        /// <summary>
        /// Starts from the standard report and adds five spin fields. Dictionary.Add throws
        /// ArgumentException on a repeated key, which cannot happen here because none of these five
        /// names appear in the standard report.
        /// </summary>
        public static Dictionary<string, string> makeSpinReport(IPlayer player, long winAmount, int lines, long total_bet, string odds_id, string spin_tag)
        {
            Dictionary<string, string> dictionary = makeStandardReport(player);
            dictionary.Add("win_amount", winAmount.ToString());
            dictionary.Add("total_bet", total_bet.ToString());
            dictionary.Add("lines", lines.ToString());
            dictionary.Add("odds_id", odds_id);
            dictionary.Add("spin_tag", spin_tag);
            return dictionary;
        }

        public static Dictionary<string, string> makeStandardReport(IPlayer player)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            // Numbers are stored as text, so a balance of 1500 becomes "1500".
            dictionary.Add("balance", player.getBalance().ToString());
            dictionary.Add("premium_balance", player.getPremiumBalance().ToString());
            dictionary.Add("device_id", player.getDeviceId());
            string platformName = Tools.getPlatformName();
            dictionary.Add("platform", platformName);
            dictionary.Add("level", player.getLevel().ToString());
            dictionary.Add("app_id", GameConfig.data.APP_ID);
            dictionary.Add("app_version", GameConfig.data.APP_VERSION);
            dictionary.Add("fbid", player.getFacebookID());
            dictionary.Add("os_version", SystemInfo.operatingSystem);
            dictionary.Add("device_model", SystemInfo.deviceModel);
            dictionary.Add("device_unique_id", SystemInfo.deviceUniqueIdentifier);
            // stage_name is added only when AppEnvironment.instance tests true, so readers of the
            // report must allow for the key being absent.
            if (AppEnvironment.instance)
            {
                dictionary.Add("stage_name", AppEnvironment.instance.getStageName());
            }
            // Unlike getStandardServerRequest, the report also carries os_version, advertising_id
            // and vendor_id.
            dictionary.Add("advertising_id", GameConfig.getAdvertisingIdentifier());
            dictionary.Add("vendor_id", GameConfig.getVendorIdentifier());
            return dictionary;
        }

        public static Dictionary<string, string> makeStandardReportWithParameters(IPlayer player, Dictionary<string, string> parameters)
        {
            Dictionary<string, string> dictionary = makeStandardReport(player);
            
            // Standard fields win over caller parameters. With parameters {level: 99, x: 1}, level
            // keeps the player's value and only x is added. A null parameters dictionary throws
            // here.
            foreach (string key in parameters.Keys)
            {
                if (!dictionary.ContainsKey(key))
                {
                    dictionary.Add(key, parameters[key]);
                }
            }
            return dictionary;
        }

        public static ServerRequest getStandardServerRequest(IPlayer player)
        {
            // A new request is created on each call, so fields added by one caller never reach
            // another caller's request.
            ServerRequest serverRequest = ServerRequest.createRequest();
            serverRequest.addField("device_id", player.getDeviceId());
            serverRequest.addField("platform", Tools.getPlatformName());
            serverRequest.addField("device_model", SystemInfo.deviceModel);
            serverRequest.addField("app_id", GameConfig.data.APP_ID);
            serverRequest.addField("device_unique_id", SystemInfo.deviceUniqueIdentifier);
            serverRequest.addField("fbid", player.getFacebookID());
            serverRequest.addField("app_version", GameConfig.data.APP_VERSION);
            // level is passed as the getLevel result directly, not through ToString as balance is,
            // so its conversion to text is left to addField.
            serverRequest.addField("level", player.getLevel());
            serverRequest.addField("balance", player.getBalance().ToString());
            serverRequest.addField("premium_balance", player.getPremiumBalance().ToString());
            if (AppEnvironment.instance)
            {
                serverRequest.addField("stage_name", AppEnvironment.instance.getStageName());
            }
            return serverRequest;
        }

        public static ServerRequest getStandardServerRequestWithParameters(IPlayer player, Dictionary<string, string> parameters)
        {
            ServerRequest standardServerRequest = getStandardServerRequest(player);
            // addFields runs after the standard fields, so repeated keys are handled by
            // ServerRequest's own rules. This differs from makeStandardReportWithParameters, which
            // keeps the standard value.
            standardServerRequest.addFields(parameters);
            return standardServerRequest;
        }
    }
}
