using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
    /// <summary>
    /// More of the store and its promotions, opened as a lobby or a machine opens them: the
    /// no-more-coins offer, the e-mail promotion, the special gift, free coins, the combined stores,
    /// the premium-coin notices and the store's bonus. The billing stand-in answers unpaid.
    /// </summary>
    public class StoreMoreTests : GameTest
    {
        private const string PACK3 = "com.melriria.slots.s19";

        public StoreMoreTests()
        {
            Launch.Wait(2);
        }

        private static void ResetStoreManager()
        {
            typeof(CoinStoreManager).GetField("_soreManager", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        private static Player MachinePlayer()
        {
            Machine machine = Object.FindObjectOfType<Machine>();
            return (Player)typeof(Machine).GetField("player", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(machine);
        }

        // Opens Wolves from the lobby, takes the player's coins and spins.
        private void SpinWithoutCoins()
        {
            Launch.Tap("Wolves");
            Launch.Wait(2);
            Player player = MachinePlayer();
            player.addBalance(-player.getBalance());
            Launch.Tap("SpinButton");
            Launch.Wait(2);
        }

        [Fact]
        public void WithoutCoinsAMachineOffersTheServersPacksAndABoughtPackIsCredited()
        {
            server.SetReply("inAppPack_payload", "{\"success\":true,\"imageUrl\":\"" + server.ImageUrl + "\",\"title\":\"HELP\",\"data\":["
                + "{\"packId\":\"" + PACK3 + "\",\"priceCurrencyValue\":19.99,\"coins\":100000,\"bookValueCoins\":400000,\"baseVipCoins\":0},"
                + "{\"packId\":\"com.melriria.slots.s4\",\"priceCurrencyValue\":4.99,\"coins\":25000,\"bookValueCoins\":50000}]}");
            SpinWithoutCoins();
            // The offer's hit areas: the whole image (closes), the bottom strip (store), one column a pack.
            Transform offer = Object.FindObjectOfType<DynamicNoMoreCoinsScreen>().transform;
            Transform[] areas = Enumerable.Range(0, offer.childCount).Select(offer.GetChild).Where(t => t.name.StartsWith("DynamicNoMoreCoinsButton")).ToArray();
            Assert.Equal(4, areas.Length);
            areas[2].GetComponent<tk2dUIItem>().SimulateClick();
            Launch.Wait(1);
            Assert.Equal("UNIBILL_PURCHASE_ERROR_%19", Text("DialogMessage"));
            Assert.Equal(0, MachinePlayer().getBalance());
            Unibiller.CompletePurchaseForTest(PACK3, "receipt-5");
            Launch.Wait(2);
            Assert.Equal("500,000", Text("BalanceLabel"));
            var report = server.Requests.Single(call => call.Route == "inAppRoute_payLoad");
            Assert.Equal("receipt-5", report.Fields["receipt"]);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheOffersBottomStripOpensTheStore()
        {
            server.SetReply("inAppPack_payload", "{\"success\":true,\"imageUrl\":\"" + server.ImageUrl + "\",\"data\":["
                + "{\"packId\":\"" + PACK3 + "\",\"priceCurrencyValue\":19.99,\"coins\":100000,\"bookValueCoins\":400000}]}");
            SpinWithoutCoins();
            Transform offer = Object.FindObjectOfType<DynamicNoMoreCoinsScreen>().transform;
            Transform strip = Enumerable.Range(0, offer.childCount).Select(offer.GetChild).Where(t => t.name.StartsWith("DynamicNoMoreCoinsButton")).ElementAt(1);
            strip.GetComponent<tk2dUIItem>().SimulateClick();
            Launch.Wait(2);
            Assert.Empty(Object.FindObjectsOfType<DynamicNoMoreCoinsScreen>());
            Assert.Equal("$19.99", Text("Packs/HorizontalPack3/PriceText"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void WithoutPacksAndWithoutTheStoresDataTheMachineShowsTheNoMoreCoinsAlert()
        {
            // This launch's daily sale does not arrive: the store has no data to show.
            ResetStoreManager();
            server.SetFailure("buycoins", true);
            EngineHost.Pause(true);
            EngineHost.Pause(false);
            Launch.Wait(2);
            SpinWithoutCoins();
            Assert.Empty(Object.FindObjectsOfType<DynamicNoMoreCoinsScreen>());
            Assert.Equal(Machine.NO_MORE_COINS_TEXT, Text("DialogMessage"));
            Assert.Null(GameObject.Find("Packs"));
            Assert.Empty(EngineHost.Exceptions);
        }
    
        // The server's e-mail promotion in a lobby: 20,000 coins and 5 premium coins.
        private void ShowEmailPromotion()
        {
            server.SetReply("promotions", "{\"success\":true,\"promotions\":[{\"type\":\"" + EmailPromotionScreen.PROMOTION_TYPE
                + "\",\"success\":true,\"data\":{\"coins\":20000,\"baseVipCoins\":5},\"imageUrl\":\"" + server.ImageUrl + "\"}]}");
            AdManager.instance.showPromotion(AdManager.OPENED_LOBBY_PLACEMENT);
            Launch.Wait(2);
        }

        private static void TypeEmail(string email)
        {
            Object.FindObjectOfType<tk2dUITextInput>().Text = email;
        }

        [Fact]
        public void TheLobbysEmailPromotionCreditsItsRewardForAnAddressTheServerAccepts()
        {
            ShowEmailPromotion();
            TypeEmail("player@example.com");
            Launch.Tap("EmailSubmitButton");
            Launch.Wait(2);
            Assert.Equal("player@example.com", server.Requests.Single(call => call.Route == "submitEmail").Fields["email"]);
            Assert.Equal("70,000", Text("BalanceText"));
            Assert.Null(GameObject.Find("EmailSubmitButton"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheEmailPromotionRefusesAMalformedAddressItselfAndARedeemedOneOnTheServersWord()
        {
            ShowEmailPromotion();
            TypeEmail("not an address");
            Launch.Tap("EmailSubmitButton");
            Launch.Wait(1);
            Assert.Equal("EMAIL_INVALID", Text("EmailMessage"));
            Assert.DoesNotContain(server.Requests, call => call.Route == "submitEmail");

            // The server found the contact empty: the promotion stays for another try.
            server.SetReply("submitEmail", "{\"validEmail\":false,\"duplicateEmail\":false,\"emptyContact\":true}");
            TypeEmail("player@example.com");
            Launch.Tap("EmailSubmitButton");
            Launch.Wait(2);
            Assert.NotNull(GameObject.Find("EmailSubmitButton"));

            // The server has this address already: an alert, no reward, the promotion closes.
            server.SetReply("submitEmail", "{\"validEmail\":false,\"duplicateEmail\":true,\"emptyContact\":false}");
            TypeEmail("player@example.com");
            Launch.Tap("EmailSubmitButton");
            Launch.Wait(2);
            Assert.Equal("The submited email was already redeemed!", Text("DialogMessage"));
            Assert.Equal("50,000", Text("BalanceText"));
            Assert.Null(GameObject.Find("EmailSubmitButton"));
            Assert.Empty(EngineHost.Exceptions);
        }

        // The server's gift of 20,000 coins, 5 premium coins and a level, found when the game comes back.
        private void SendSpecialGift()
        {
            server.SetReply("specialgift", "{\"active\":true,\"coins\":\"20000\",\"premium_coins\":\"5\",\"levels\":\"1\",\"msg\":\"A GIFT\","
                + "\"background_image_url\":\"" + server.ImageUrl + "\",\"coin_graphics_image_url\":\"" + server.BaseUrl + "images/coins.png\"}");
            EngineHost.Pause(true);
            EngineHost.Pause(false);
            Launch.Wait(2);
            Assert.Equal("A GIFT", Text("SpecialGiftMessage"));
            Assert.Equal("20,000", Text("SpecialGiftAmount"));
            Launch.Tap("SpecialGiftCollectButton");
            Launch.Wait(2);
            Assert.Null(GameObject.Find("SpecialGiftCollectButton"));
        }

        [Fact]
        public void TheLobbyShowsTheServersSpecialGiftAndCollectingItCreditsIt()
        {
            SendSpecialGift();
            Assert.Equal("70,000", Text("BalanceText"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void AMachineShowsTheServersSpecialGiftAndCollectingItCreditsIt()
        {
            Launch.Tap("Wolves");
            Launch.Wait(2);
            SendSpecialGift();
            Assert.Equal("70,000", Text("BalanceLabel"));
            Assert.Equal(5, MachinePlayer().getPremiumBalance());
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void AMachinesFreeCoinsEndOnTheVideosFailureMessageAndAFailedFacebookSignInCreditsNothing()
        {
            Launch.Tap("Wolves");
            Launch.Wait(2);
            Launch.Tap("MoreCoinsButton");
            Launch.Wait(1);
            // A video is worth the level's collect bonus; connecting, the level times 1,000.
            Assert.Equal(AppEnvironment.instance.getCollectAmountForLevel(1).ToString(), Text("MoreCoinsVideoReward"));
            Assert.Equal("1000", Text("MoreCoinsFacebookReward"));

            Launch.Tap("MoreCoinsVideoButton");
            Launch.Wait(1);
            Assert.Equal(Constants.WARNING_VIDEO_IS_NOT_LOADED, Text("DialogMessage"));
            Launch.Tap("MoreCoinsFacebookButton");
            Launch.Wait(1);
            Assert.NotNull(GameObject.Find("MoreCoinsFacebookButton"));
            Assert.Equal(50000, MachinePlayer().getBalance());
            Launch.Tap("MoreCoinsCloseButton");
            Launch.Wait(1);
            Assert.Null(GameObject.Find("MoreCoinsCloseButton"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void APremiumMachineExplainsItselfOnceAndAsksBeforeTheFirstPremiumSpin()
        {
            Player lobbyPlayer = (Player)typeof(Lobby).GetField("player", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Object.FindObjectOfType<Lobby>());
            lobbyPlayer.addPremiumBalance(10);
            Launch.Tap("Emperors");
            Launch.Wait(2);
            Assert.NotNull(Object.FindObjectOfType<PremiumCoinMachineIndicationScript>());
            Launch.Tap("OkButton");
            Launch.Wait(1);
            Assert.Empty(Object.FindObjectsOfType<PremiumCoinMachineIndicationScript>());

            // The first premium spin asks first: cancelled, nothing is spent, and it does not ask again.
            Launch.Tap("SpinButton");
            Assert.NotNull(Object.FindObjectOfType<PremiumCoinSpinIndicationScript>());
            Launch.Tap("CancelButton");
            Launch.Wait(1);
            Assert.Equal(10, MachinePlayer().getPremiumBalance());
            Launch.Tap("SpinButton");
            Assert.Empty(Object.FindObjectsOfType<PremiumCoinSpinIndicationScript>());
            Launch.Wait(5);
            Assert.Equal(9 + long.Parse(Text("WinLabel")), MachinePlayer().getPremiumBalance());

            // Back in the lobby and in again: the machine's notice is not shown a second time.
            Launch.Tap("LobbyButton");
            Launch.Wait(2);
            Launch.Tap("Emperors");
            Launch.Wait(2);
            Assert.Empty(Object.FindObjectsOfType<PremiumCoinMachineIndicationScript>());
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheStoresBonusIsCollectedFromTheStoreOnceUntilItsTimeComesAgain()
        {
            Launch.Tap("StoreButton");
            Launch.Wait(1);
            int bonus = AppEnvironment.instance.getCollectCoinStoreAmount();
            Assert.Equal(bonus.ToString("N0"), Text("CollectBonus/CollectButton/AmountText"));
            Launch.Tap("CollectBonus/CollectButton");
            Launch.Wait(3);
            Assert.Equal((50000 + bonus).ToString("N0"), Text("BalanceText"));
            Launch.Tap("CloseButton");
            Launch.Wait(2);

            Launch.Tap("StoreButton");
            Launch.Wait(1);
            Assert.Null(GameObject.Find("CollectBonus/CollectButton"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheDailySaleSetsUpTheHorizontalOffersStoreWhichAMachineOpensAndWhoseBoughtPackIsCredited()
        {
            // The game's six default packs under the horizontal-offers store, with its two offer images.
            server.SetReply("buycoins", "{\"store_type\":\"HorizontalOffersStore\",\"sale_id\":\"9\",\"promotion_data\":{\"50PercentOffer\":\"" + server.ImageUrl
                + "\",\"75PercentOffer\":\"" + server.BaseUrl + "images/offer75.png\"},\"pack\":{\"pack3\":{\"dollars\":100000,\"free\":400000,\"display_properties\":[]}},\"premium_pack\":{}}");
            EngineHost.Pause(true);
            EngineHost.Pause(false);
            Launch.Wait(2);
            Launch.Tap("Wolves");
            Launch.Wait(2);
            Launch.Tap("StoreButton");
            Launch.Wait(1);
            Assert.Equal("500,000", Text("Packs/HorizontalPack3/TotalText"));
            Assert.Equal("400,000", Text("Packs/HorizontalPack3/FreeText"));
            Assert.Equal("$19.99", Text("Packs/HorizontalPack3/PriceText"));
            Launch.Tap("Packs/HorizontalPack3");
            Launch.Tap("BuyButton");
            Launch.Wait(1);
            Assert.Equal("UNIBILL_PURCHASE_ERROR_%19", Text("DialogMessage"));
            Assert.Equal(50000, MachinePlayer().getBalance());
            Unibiller.CompletePurchaseForTest(PACK3, "receipt-6");
            Launch.Wait(2);
            Assert.Equal("550,000", Text("BalanceLabel"));
            Assert.Equal("receipt-6", server.Requests.Single(call => call.Route == "inAppRoute_payLoad").Fields["receipt"]);
            Assert.Empty(EngineHost.Exceptions);
        }
}
}
