using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
    /// <summary>
    /// The coin store and the promotions, opened as a lobby or a machine opens them. The billing
    /// stand-in answers unpaid; only the test's own call completes a purchase.
    /// </summary>
    public class StoreTests : GameTest
    {
        // The third pack of the stand-in's store: 100,000 coins and 400,000 free for $19.99.
        private const string PACK3 = "com.melriria.slots.s19";
        /// <summary>
        /// An empty promotion list. It is set before a purchase completes, because the purchase
        /// then asks for the purchase-success promotion and must find none.
        /// </summary>
        private const string NO_PROMOTIONS = "{\"success\":true,\"promotions\":[]}";

        /// <summary>
        /// Gives the default app's lobby two seconds to load before each test starts.
        /// </summary>
        public StoreTests()
        {
            Launch.Wait(2);
        }

        [Fact]
        public void TheRegularStoreOfAnAppWithoutPremiumCoinsShowsThePacksAndAnUnpaidPurchaseCreditsNothing()
        {
            // Slot Bonanza sells no premium coins: its machines open the regular store.
            Dispose();
            server = Launch.Start(dataFolder, "SlotBonanza");
            Launch.Wait(2);
            // Opens the machine directly, as if coming from another stage, without going through a
            // lobby tap.
            AppEnvironment.instance.ReplaceStage("Wolves", StageOpenTriggerType.OpenedFromAnotherStage);
            Launch.Wait(2);
            Launch.Tap("StoreButton");
            Launch.Wait(1);
            // 100,000 coins plus 400,000 free make 500,000, and 400,000 / 100,000 is the 400%
            // bonus.
            Assert.Equal("500,000", Text("Packs/CoinPack3/TotalText"));
            Assert.Equal("400%", Text("Packs/CoinPack3/BonusText"));
            Assert.Equal("$19.99", Text("Packs/CoinPack3/PriceText"));

            Launch.Tap("Packs/CoinPack3");
            Assert.True(GameObject.Find("Packs/CoinPack3/Selected").activeSelf);
            Launch.Tap("BuyButton");
            Launch.Wait(1);
            // An unpaid purchase ends on the billing error. The balance stays at its starting
            // 50,000, and no payload report reaches the server.
            Assert.Equal("UNIBILL_PURCHASE_ERROR_%19", Text("DialogMessage"));
            Assert.Equal("50,000", Text("BalanceLabel"));
            Assert.DoesNotContain(server.Requests, call => call.Route == "inAppRoute_payLoad");
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void APurchaseTheStoreCompletesCreditsThePackAndReportsIt()
        {
            Launch.Tap("StoreButton");
            Launch.Wait(1);
            Assert.True(Launch.Tap("Packs/HorizontalPack3"));
            Launch.Tap("BuyButton");
            // Only this call completes the purchase: 50,000 + 500,000 = 550,000. The report
            // carries the total as plain digits.
            Unibiller.CompletePurchaseForTest(PACK3, "receipt-1");
            Launch.Wait(2);
            Assert.Equal("550,000", Text("BalanceText"));
            var report = server.Requests.Single(call => call.Route == "inAppRoute_payLoad");
            Assert.Equal(PACK3, report.Fields["productId"]);
            Assert.Equal("500000", report.Fields["coins"]);
            Assert.Equal("receipt-1", report.Fields["receipt"]);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void AMachineOpensTheStoreFromItsButtonAndWhenTheCoinsRunOut()
        {
            Launch.Tap("Wolves");
            Launch.Wait(2);
            Launch.Tap("StoreButton");
            Launch.Wait(1);
            Assert.Equal("$0.99", Text("Packs/HorizontalPack6/PriceText"));
            Launch.Tap("CloseButton");
            Launch.Wait(2);
            Assert.Null(GameObject.Find("Packs"));

            // Without coins for the bet, the spin opens the store (the server offers no packs of its own).
            Machine machine = Object.FindObjectOfType<Machine>();
            // The machine's player is private, so reflection reads it. Renaming the field breaks
            // this line.
            Player player = (Player)typeof(Machine).GetField("player", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(machine);
            // Adding the negated balance brings it to exactly zero, so any bet is over the
            // balance.
            player.addBalance(-player.getBalance());
            Launch.Tap("SpinButton");
            Launch.Wait(2);
            Assert.NotNull(GameObject.Find("Packs/HorizontalPack1"));
            Assert.Empty(EngineHost.Exceptions);
        }

        // A deal of the third pack in the promotion data's own (hidden) names.
        private string Deal(string type, string extra = "")
        {
            // The keys are kept as the promotion data spells them. The extra text goes inside the
            // promotion object, so it must begin with a comma.
            return "{\"success\":true,\"promotions\":[{\"type\":\"" + type + "\",\"afs86020\":true,\"afs89169\":{\"afs91185\":\"" + PACK3
                + "\",\"afs87617\":19.99,\"afs87606\":100000,\"afs91461\":400000,\"afs87632\":0},\"afs89178\":\"" + server.ImageUrl + "\",\"afs91660\":\"sale7\"" + extra + "}]}";
        }

        [Fact]
        public void TheLobbyShowsTheServersSinglePackDealAndABoughtDealIsCredited()
        {
            server.SetReply("promotions", Deal(SinglePackScreen.PROMOTION_TYPE));
            AdManager.instance.showPromotion(AdManager.OPENED_LOBBY_PLACEMENT);
            Launch.Wait(2);
            Assert.Equal("500,000", Text("SinglePackCoinsText"));
            Assert.Equal("$19.99", Text("SinglePackPriceText"));
            Launch.Tap("SinglePackBuyButton");
            // The buy tap alone credits nothing. Only the completed purchase does.
            Assert.Equal("50,000", Text("BalanceText"));
            // A purchase asks for the purchase-success promotion: there is none now.
            server.SetReply("promotions", NO_PROMOTIONS);
            Unibiller.CompletePurchaseForTest(PACK3, "receipt-2");
            Launch.Wait(2);
            Assert.Equal("550,000", Text("BalanceText"));
            Assert.Empty(Object.FindObjectsOfType<SinglePackScreen>());
            Assert.Contains(server.Requests, call => call.Route == "inAppRoute_payLoad" && call.Fields["receipt"] == "receipt-2");
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void AMachineSlidesInTheServersOfferWithItsEffectsAndABoughtOfferIsCredited()
        {
            // The effect list names only the twinkle, so only that effect is expected and the
            // green smoke is not.
            server.SetReply("promotions", Deal("afs57822", ",\"afs93748\":[\"#twinkle\"]"));
            Launch.Tap("Wolves");
            Launch.Wait(2);
            Assert.Equal("500,000", Text("SlidingOfferCoinsText"));
            Assert.NotNull(GameObject.Find("SlidingOfferEffects/Twinkle"));
            Assert.Null(GameObject.Find("SlidingOfferEffects/GreenSmoke"));
            Launch.Tap("SlidingOfferBuyButton");
            server.SetReply("promotions", NO_PROMOTIONS);
            Unibiller.CompletePurchaseForTest(PACK3, "receipt-3");
            Launch.Wait(2);
            Assert.Equal("550,000", Text("BalanceLabel"));
            Assert.Null(GameObject.Find("SlidingOfferBuyButton"));
            Assert.Empty(EngineHost.Exceptions);
        }

        // The stand-in's store with the six packs (the first of a count no float holds) under another store type, promotion data or sale image.
        private void SetStore(string type, string extra)
        {
            // The extra text follows sale_id and must begin with a comma. Pack 1's 123,456,789 is
            // above 16,777,216, so a float would round it. The exact total 123,456,789 + 3,500,000
            // = 126,956,789 shows it is kept whole.
            server.SetReply("buycoins", "{\"store_type\":\"" + type + "\",\"sale_id\":\"9\"" + extra + ",\"pack\":{"
                + "\"pack1\":{\"dollars\":123456789,\"free\":3500000,\"display_properties\":[]},\"pack2\":{\"dollars\":250000,\"free\":1250000,\"display_properties\":[]},"
                + "\"pack3\":{\"dollars\":100000,\"free\":400000,\"display_properties\":[]},\"pack4\":{\"dollars\":50000,\"free\":150000,\"display_properties\":[]},"
                + "\"pack5\":{\"dollars\":25000,\"free\":50000,\"display_properties\":[]},\"pack6\":{\"dollars\":5000,\"free\":5000,\"display_properties\":[]}},\"premium_pack\":{}}");
            // Back from the background, the game reloads the daily sale.
            EngineHost.Pause(true);
            // A pause followed by a resume sets off the reload of the daily sale.
            EngineHost.Pause(false);
            Launch.Wait(2);
        }

        [Fact]
        public void TheDailySaleSetsUpTheOneClickStoreWhereATapOnAPackBuysIt()
        {
            // A sale of a store type the game doesn't know leaves the store unavailable.
            SetStore("NoSuchStore", "");
            Launch.Tap("StoreButton");
            Launch.Wait(1);
            Assert.Equal("The coin store is currently unavailable, please try again later.", Text("DialogMessage"));
            Launch.Tap("DialogButton1");

            SetStore("OneClickStore", ",\"promotion_data\":{\"PromotedPackImage\":\"" + server.ImageUrl + "\",\"AdLogo\":\"" + server.BaseUrl + "images/logo.png\"}");
            Launch.Tap("StoreButton");
            Launch.Wait(1);
            Assert.Equal("500,000", Text("OneClickPacks/OneClickPack3/Coins"));
            // This is the pack whose dollar count no float holds exactly.
            Assert.Equal("126,956,789", Text("OneClickPacks/OneClickPack1/Coins"));
            Assert.Equal("$19.99", Text("OneClickPacks/OneClickPack3/Price"));
            // In this store the tap on a pack starts the purchase itself, with no buy button.
            Launch.Tap("OneClickPacks/OneClickPack3");
            Assert.Equal("UNIBILL_PURCHASE_ERROR_%19", Text("DialogMessage"));
            Unibiller.CompletePurchaseForTest(PACK3, "receipt-4");
            Launch.Wait(2);
            Assert.Equal("550,000", Text("BalanceText"));
            // Exactly one report, although the unpaid attempt came first.
            Assert.Single(server.Requests, call => call.Route == "inAppRoute_payLoad");
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheDailySalesPromoOpensTheStoreAndClosesWithIt()
        {
            // The sale promo is tested with ads allowed to display.
            server.SetReply("ads/should_display", "{\"success\":true,\"display\":true}");
            AdManager.instance.LoadShouldDisplayAds(new Player());
            SetStore("HorizontalOffersStore", ",\"sale_image\":\"" + server.ImageUrl + "\",\"promotion_data\":{\"50PercentOffer\":\"" + server.ImageUrl
                + "\",\"75PercentOffer\":\"" + server.BaseUrl + "images/offer75.png\"}");
            Launch.Tap("SalePromoBuyButton");
            Launch.Wait(1);
            Assert.Equal("$19.99", Text("Packs/HorizontalPack3/PriceText"));
            Launch.Tap("CloseButton");
            Launch.Wait(1);
            // Closing the store also removes the sale promo.
            Assert.Null(GameObject.Find("SalePromoBuyButton"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheFacebookPromotionEndsOnItsFailureMessageWhenTheSignInFails()
        {
            // The reward is 20,000 coins and 5 premium coins, and the promotion needs a
            // connection. The sign-in fails, so the balance stays at 50,000.
            server.SetReply("promotions", "{\"success\":true,\"promotions\":[{\"type\":\"" + FacebookPromotionScreen.PROMOTION_TYPE
                + "\",\"needs_connection\":true,\"reward\":{\"coins\":20000,\"premium_coins\":5},\"image\":\"" + server.ImageUrl + "\"}]}");
            AdManager.instance.showPromotion(AdManager.OPENED_LOBBY_PLACEMENT);
            Launch.Wait(2);
            Assert.Equal("20,000", Text("FacebookPromotionRewardText"));
            Launch.Tap("FacebookPromotionConnectButton");
            Launch.Wait(1);
            Assert.Equal("FACEBOOK_CONNECT_FAILED", Text("FacebookPromotionFailed"));
            Assert.Equal("50,000", Text("BalanceText"));
            Launch.Tap("FacebookPromotionCloseButton");
            Launch.Wait(1);
            Assert.Null(GameObject.Find("FacebookPromotionConnectButton"));
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
