/*
 * Drives the Video Poker game through taps and waits, and checks its combined store: the coin tab
 * from the lobby, the one-click premium tab from a table, and a store that cannot load its
 * artwork. A purchase tapped in the store ends in an error dialog and leaves the balances
 * unchanged. Only Unibiller.CompletePurchaseForTest credits the pack, and the game then sends one
 * report on the "inAppRoute_payLoad" route, which the tests find in server.Requests. Each test
 * depends on the constructor's wait for the lobby.
 */
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
    /// <summary>
    /// Video Poker's combined store (the game server's "CombinedStore"): coin offers on one tab,
    /// premium one-click packs on the other, opened from the lobby and a table. The billing
    /// stand-in answers unpaid; only the test's own call completes a purchase.
    /// </summary>
    public class CombinedStoreTests : GameTest
    {
        // The third coin pack: 100,000 coins and 400,000 free for $19.99.
        private const string PACK3 = "com.melriria.videopoker.s19";
        // The second premium pack: 30 premium coins for $9.99.
        private const string PREMIUM_PACK2 = "com.melriria.videopoker.s9";

        public CombinedStoreTests() : base("VideoPoker")
        {
            // Gives the lobby time to load before any test taps its buttons.
            Launch.Wait(2);
        }

        private static Player TablePlayer()
        {
            VideoPokerService table = Object.FindObjectOfType<VideoPokerService>();
            // Reads the private "player" field by reflection, so it needs a VideoPokerService in
            // the scene; without one the instance is null and GetValue throws.
            return (Player)typeof(VideoPokerService).GetField("player", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(table);
        }

        [Fact]
        public void TheLobbyOpensTheCoinOffersWhereAnUnpaidPurchaseCreditsNothingAndACompletedOneIsCredited()
        {
            Launch.Tap("StoreButton");
            Launch.Wait(1);
            Assert.Null(GameObject.Find("OneClickOffers"));
            // The total is the pack's 100,000 coins plus its 400,000 free ones.
            Assert.Equal("500,000", Text("Packs/HorizontalPack3/TotalText"));
            Assert.Equal("400,000", Text("Packs/HorizontalPack3/FreeText"));
            Assert.Equal("$19.99", Text("Packs/HorizontalPack3/PriceText"));

            Launch.Tap("Packs/HorizontalPack3");
            Launch.Tap("BuyButton");
            Launch.Wait(1);
            Assert.Equal("UNIBILL_PURCHASE_ERROR_%19", Text("DialogMessage"));
            // The starting balance of 50,000 is unchanged because the tapped purchase was never
            // paid.
            Assert.Equal("50,000", Text("BalanceText"));
            Assert.DoesNotContain(server.Requests, call => call.Route == "inAppRoute_payLoad");

            Unibiller.CompletePurchaseForTest(PACK3, "receipt-1");
            Launch.Wait(2);
            // 50,000 plus the pack's 500,000 gives 550,000.
            Assert.Equal("550,000", Text("BalanceText"));
            var report = server.Requests.Single(call => call.Route == "inAppRoute_payLoad");
            Assert.Equal(PACK3, report.Fields["productId"]);
            // The report carries the credited coins as a plain number, without the separators the
            // label shows.
            Assert.Equal("500000", report.Fields["coins"]);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void AtATableThePremiumTabBuysAPremiumPackWithATapAndTheStoreClosesToOpenAgain()
        {
            Launch.Tap("JacksOrBetter");
            Launch.Wait(1);
            Launch.Tap("MoreCoinsButton");
            Launch.Wait(1);
            Assert.NotNull(GameObject.Find("HorizontalOffers"));

            Launch.Tap("OneClickTabButton");
            Launch.Wait(1);
            // The tabs swap their content: the coin offers are gone once the premium tab shows.
            Assert.Null(GameObject.Find("HorizontalOffers"));
            Assert.Equal("30", Text("OneClickPacks/OneClickPack2/Coins"));
            Assert.Equal("$9.99", Text("OneClickPacks/OneClickPack2/Price"));
            Launch.Tap("OneClickPacks/OneClickPack2");
            Launch.Wait(1);
            Assert.Equal("UNIBILL_PURCHASE_ERROR_%19", Text("DialogMessage"));
            Assert.Equal(0, TablePlayer().getPremiumBalance());

            Unibiller.CompletePurchaseForTest(PREMIUM_PACK2, "receipt-2");
            Launch.Wait(2);
            Assert.Equal(30, TablePlayer().getPremiumBalance());
            // The premium pack adds 30 premium coins and leaves the coin balance at 50,000.
            Assert.Equal(50000, TablePlayer().getBalance());
            Assert.Equal(PREMIUM_PACK2, server.Requests.Single(call => call.Route == "inAppRoute_payLoad").Fields["productId"]);

            // Dismisses the error dialog still open from the unpaid tap before switching back to
            // the coin tab.
            Launch.Tap("DialogButton1");
            Launch.Tap("HorizontalTabButton");
            Assert.Null(GameObject.Find("OneClickOffers"));
            Assert.NotNull(GameObject.Find("CoinStore(Clone)"));
            Launch.Tap("CloseButton");
            Launch.Wait(1);
            // Closing destroys the store's clone, and the next tap on MoreCoinsButton opens it on
            // the coin tab again.
            Assert.Null(GameObject.Find("CoinStore(Clone)"));
            Launch.Tap("MoreCoinsButton");
            Launch.Wait(1);
            Assert.NotNull(GameObject.Find("HorizontalOffers"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ThePremiumStoreOpensOnItsOneClickTabAndWithoutItsArtworkTheStoreStaysUnavailable()
        {
            // Calls the lobby's handler directly instead of tapping a button.
            Object.FindObjectOfType<AbstractLobbyGUI>().OnOpenPremiumStore();
            Launch.Wait(1);
            Assert.Null(GameObject.Find("HorizontalOffers"));
            Assert.Equal("$4.99", Text("OneClickPacks/OneClickPack1/Price"));
            Launch.Tap("CloseButton");
            Launch.Wait(1);

            // A combined store whose data lacks the display options loads no artwork.
            typeof(CoinStoreManager).GetField("_soreManager", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            server.SetReply("buycoins", "{\"store_type\":\"CombinedStore\",\"sale_id\":\"0\",\"promotion_data\":{\"RegularStore\":\"" + server.ImageUrl
                + "\",\"HorizontalStore\":\"" + server.BaseUrl + "images/h.png\",\"OneClickStore\":\"" + server.BaseUrl + "images/o.png\"}}");
            // Pausing and resuming the engine gives the game a chance to fetch the store data
            // again before the store button is tapped.
            EngineHost.Pause(true);
            EngineHost.Pause(false);
            Launch.Wait(2);
            Launch.Tap("StoreButton");
            Launch.Wait(1);
            Assert.Equal("The coin store is currently unavailable, please try again later.", Text("DialogMessage"));
            // Instead of the store, the game shows the unavailable dialog and creates no store
            // clone.
            Assert.Null(GameObject.Find("CoinStore(Clone)"));
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
