/*
 * Decides which kind of coin store can be shown from server data, loads any artwork it needs, and
 * opens and closes the store screen. parse records the store type and, for the three
 * artwork-backed types, asks CachingManager for the images. canStoreBeDsiplayed turns true only in
 * those load callbacks, or at once for RegularStore. getCoinStore then builds the matching screen,
 * hooks billing events and marks the store open. The screen's close event unhooks those events and
 * shows ad promotions. ReportPurchase is a separate static step that sends purchase analytics and
 * starts receipt validation.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using MelriRia;
using com.TelteDex.PurchaseValidation;
using JsonParsing;
using Gameplay.HUD.CoinStore;

namespace MelriRia
{
public class CoinStoreManager
{
    private const string BASE_RESOURCE_URL = "https://cdn.example/";
    public const string STORE_PREFAB_NAME = "CoinStore";
    public const string CLICK_OFFER_SFX_NAME = "clickOffer";
    public delegate void OnCoinStoreClosed();
    public delegate void OnStorePurchase( CoinPackData packData, string reciept );

    public static readonly string COINSTORE_SOURCE = "CoinStore";
    public static readonly string  DYNAMIC_NO_MORE_COINS_SOURCE = "DynamicOffer";
    public static readonly string SINGLE_PACK_SOURCE = "SinglePackOffer";
    public static readonly string SLIDING_OFFER_SOURCE = "DynamicStore";

    /// <summary>
    /// Set false at the start of every parse, and true only once the chosen store's artwork has
    /// loaded. getCoinStore refuses to build a screen while it is false.
    /// </summary>
    public bool canStoreBeDsiplayed
    {
        get { 
           return _canStoreBeDsiplayed; 
        }
        private set {
            _canStoreBeDsiplayed = value; 
        }
    }

    /// <summary>
    /// True from a successful getCoinStore until the screen's close event, which blocks a second
    /// store from opening in the meantime.
    /// </summary>
    public bool isCoinStoreOpen 
    {
        get { 
           return _isCoinStoreOpen; 
        }
        private set {
            _isCoinStoreOpen = value; 
        }
    }

    public static readonly string REGULAR_STORE_TYPE_STRING = "RegularStore";
    public static readonly string HORIZONTAL_OFFERS_STORE_TYPE_STRING = "HorizontalOffersStore";
    public static readonly string ONE_CLICK_STORE_TYPE_STRING = "OneClickStore";
    public static readonly string COMBINED_STORE_TYPE_STRING = "CombinedStore";

    private string _storeType;

    /// <summary>
    /// Slots 0 and 1 hold the two images for the horizontal and one-click stores. What each slot
    /// shows depends on which parser filled it.
    /// </summary>
    private Texture2D [] _dynamicOfferResources;

    /// <summary>
    /// Textures keyed by display-option name, filled by the combined and horizontal parsers.
    /// </summary>
    private Dictionary<string,Texture2D> _resourcesByDisplayOption; 

    private static CoinStoreManager _soreManager;

    /// <summary>
    /// Set by the billing purchase event while a store is open. It decides which promotions show on
    /// close.
    /// </summary>
    private bool _didPurchase = false;
    private bool _canStoreBeDsiplayed = false;
    private bool _isCoinStoreOpen;

    private string _coinStoreSaleId;

    public string coinStoreSaleId
    {
      get 
      {
        return _coinStoreSaleId;
      }
      set 
      {
        _coinStoreSaleId = value;
      }
    }

    /// <summary>
    /// A plain object, not a component, created on first access.
    /// </summary>
    public static CoinStoreManager instance
    {
        get {
            if(_soreManager == null)
            {
                _soreManager = new CoinStoreManager();
            }

            return _soreManager;
        }
    }

    public CoinStoreManager()
    {
        isCoinStoreOpen = false;
    }

    /// <summary>
    /// Every parse first marks the store unavailable, and an unrecognised type leaves it so.
    /// RegularStore needs no artwork and is available
    /// immediately.
    /// </summary>
    public void parse(string type, JSONObject storeData )
    {
        // The type is stored even when it is unrecognised, and getCoinStore later matches it
        // against the same four constants.
        _storeType = type;
        canStoreBeDsiplayed = false;

        if (string.Equals(_storeType, HORIZONTAL_OFFERS_STORE_TYPE_STRING))
        {
        
           parserHoriozontalOfferStoreData(storeData );
        }
        else if( string.Equals(_storeType, ONE_CLICK_STORE_TYPE_STRING))
        {
            
            paerseOneClickStoreData( storeData );
        }
        else if (string.Equals(_storeType, COMBINED_STORE_TYPE_STRING))
        {
 
          parseCombinedStoreData(storeData);
        }
        else if (string.Equals(_storeType, REGULAR_STORE_TYPE_STRING))
        {
            canStoreBeDsiplayed = true;
        }
    }

    /// <summary>
    /// Returns null in two cases: a store is already open, which is logged, or the current store is
    /// not yet displayable, which shows an alert.
    /// </summary>
    public ICoinStoreScreen getCoinStore(string resourceRequestTag, GameObject parent, StoreCurrencyType storeCurrentType )
    {
        if (isCoinStoreOpen)
        {
            LogManager.instance.LogError("[CoinStoreManager]: CoinStore is open. It has to be closed before you open a new one.");
            return null;
        }

        if (canStoreBeDsiplayed)
        {
            ICoinStoreScreen coinStore = null;
            if (string.Equals(_storeType,REGULAR_STORE_TYPE_STRING))
            {
                coinStore = CoinStoreScreen.Create(resourceRequestTag, parent);
            }
            else if( string.Equals(_storeType,HORIZONTAL_OFFERS_STORE_TYPE_STRING))
            {
                // Reads both array slots directly, so both images must be in place. For this type,
                // canStoreBeDsiplayed becomes true only after both have been copied in.
                coinStore = HorizontalOffersCoinStoreScreen.Create(resourceRequestTag, parent, _dynamicOfferResources[0], _dynamicOfferResources[1]);
            }
            else if (string.Equals(_storeType,ONE_CLICK_STORE_TYPE_STRING))
            {
                coinStore = OneClickCoinStoreScreen.Create(resourceRequestTag, parent, _dynamicOfferResources[0], _dynamicOfferResources[1]);
            }else if (string.Equals(_storeType,COMBINED_STORE_TYPE_STRING))
            {
                // The combined store gets the whole name-to-texture map instead of two slots.
                coinStore = CombinedCoinStore.Create(resourceRequestTag,_resourcesByDisplayOption,storeCurrentType);
            }
            
            AnalyticsManager.sharedManager().reportEvent(AnalyticsManager.EVENT_COINSTORE_OPENED);

            // Handlers are added on every successful open and removed in onCoinStoreClosed. Each
            // open therefore needs a matching close, or the handlers accumulate.
            BillingManager.sharedManager().OnPurchasedCancelled += OnCoinStorePurchasedCancelled;
            BillingManager.sharedManager().OnPurchaseOccured += onStorePurchase;

            // Reset before the screen can report a purchase, so a purchase from an earlier session
            // does not suppress this session's closing promotion.
            _didPurchase = false;
            coinStore.onCoinStoreClosed += onCoinStoreClosed;
            isCoinStoreOpen = true;
            
            return coinStore;
        }

        Dialog dialog = DialogManager.sharedManager().displayAlert("Temporarily Unavailable", "The coin store is currently unavailable, please try again later.", "OK",resourceRequestTag);
        
        return null;
    }

    /// <summary>
    /// Static, and works only from its arguments, so it does not need an open store.
    /// </summary>
    public static void ReportPurchase(Player player, CoinPackData pack, string reciept, string source, string placement, string saleId) 
    {
        player.increaseEventCounter();

        var parameters = new Dictionary<string, string> { { "productId",  pack.coinPackTag},
                                                        { "totalCoins",       pack.totalCoins.ToString() },
                                                        { "dollars",       pack.dollars.ToString() },
                                                        { "premiumCoins",  pack.premiumCoins.ToString() }};
        // The receipt is sent as the hash parameter, alongside the source, placement and sale id.
        parameters.Add("hash", reciept);
        parameters.Add("source", source);
        parameters.Add("placement", placement);
        parameters.Add("saleId", saleId);

        AnalyticsManager.sharedManager().reportEventWithStandardParameters(AnalyticsManager.EVENT_PURCHASE, parameters);


        // Validation reports back through callbacks. Revenue is reported only from the success
        // callback, and the failure callback reports a separate event.
        PurchaseValidator.validatePurchase(player, pack, reciept, delegate() 
        {

            AnalyticsManager.sharedManager().reportEvent(AnalyticsManager.EVENT_REVENUE);

            // External revenue tracking runs only when a developer key is configured, and reports
            // the pack's dollar value in USD.
            if(!string.IsNullOrEmpty(GameConfig.data.APPSFLYER_DEV_KEY))
            {
                AppsFlyer.setCurrencyCode("USD");
                AppsFlyer.trackEvent("af_purchase",pack.dollars.ToString());
            }

        }, delegate() {         
            
            AnalyticsManager.sharedManager().reportEvent(AnalyticsManager.EVENT_REVENUE_FAILED);
        
        });
    }

    /// <summary>
    /// Needs three string URL fields and a DisplayOptions object that maps option names to URLs.
    /// All URLs must differ, because the URL-to-name lookup uses Dictionary.Add, which throws on a
    /// repeated key.
    /// </summary>
    void parseCombinedStoreData(JSONObject data)
    {
        bool parseSucess = data.hasFieldOfType("RegularStore", JSONObject.Type.STRING) && 
                           data.hasFieldOfType("HorizontalStore", JSONObject.Type.STRING) && 
                           data.hasFieldOfType("OneClickStore", JSONObject.Type.STRING) &&
                           data.hasFieldOfType("DisplayOptions", JSONObject.Type.OBJECT);

        if(parseSucess)
        {
            var RegularStoreURL = data.GetField("RegularStore").str;
            var HorizontalStoreURL = data.GetField("HorizontalStore").str;
            var OneClickStoreURL = data.GetField("OneClickStore").str;

            var displayOptionURLlookup = new Dictionary<string,string>();

            var displayOptionsJSON = data.GetField("DisplayOptions").keys;

            var listOfURLS = new List<string>();

            // Example: DisplayOptions {"Sale": u1} gives the URL list [u1, regular, horizontal,
            // one-click], and later the textures keyed Sale, RegularStore, HorizontalStore and
            // OneClickStore.
            foreach(var displayMode in displayOptionsJSON)
            {  
                var url = data.GetField("DisplayOptions").GetField(displayMode).str;
                listOfURLS.Add(url);
                displayOptionURLlookup.Add(url,displayMode);
            }

            listOfURLS.Add(RegularStoreURL);
            displayOptionURLlookup.Add(RegularStoreURL,"RegularStore");

            listOfURLS.Add(HorizontalStoreURL);
            displayOptionURLlookup.Add(HorizontalStoreURL,"HorizontalStore");

            listOfURLS.Add(OneClickStoreURL);
            displayOptionURLlookup.Add(OneClickStoreURL,"OneClickStore");

            // This instance is passed as the batch sender, and the callbacks act only when that
            // same object comes back.
            CachingManager.instance.LoadImagesFromCacheOrWeb(listOfURLS.ToArray(), this,delegate(CachingManager.TextureRequest[] TextureRequests, object sender) {

                if(sender == this)
                {
                    // The old map is replaced only after every texture has loaded. Each texture's
                    // URL is turned back into its option name through the lookup.
                    _resourcesByDisplayOption = new Dictionary<string,Texture2D>();
                    foreach (CachingManager.TextureRequest request in TextureRequests )
                    {
                        _resourcesByDisplayOption.Add(displayOptionURLlookup[request.url], request.texture);
                    }

                    canStoreBeDsiplayed = true;
                }
            },delegate(object sender) { 
                // Can fire once for each failed image. The store stays unavailable, because
                // nothing on this path sets it true.
                if(sender == this)
                    { 
                        Debug.LogError("There was a faliure while trying to laod coinstore. Please try again later.");
                    }
            });
        }else {

             Debug.LogError("there was a problem in Jordan's code. Me sucks at writting parsers");
        }
    }

    void parserHoriozontalOfferStoreData(JSONObject data)
    {
        // Both offer URLs must be present as strings.
        bool parseSucess = data.hasFieldOfType("50PercentOffer", JSONObject.Type.STRING) && 
                           data.hasFieldOfType("75PercentOffer", JSONObject.Type.STRING);
        var numberOfImagesToParse = 2;

        // The array is replaced before the field check, so a failed parse clears any artwork from
        // an earlier parse, and the store stays unavailable.
        _dynamicOfferResources = new Texture2D[numberOfImagesToParse];
       
        if(parseSucess)
        {
            var fiftyPercentURL = data.GetField("50PercentOffer").str;
            var seventyFivePercentURL = data.GetField("75PercentOffer").str;

            var displayOptionURLlookup = new Dictionary<string,string>();

            var listOfURLS = new List<string>();
            listOfURLS.Add(fiftyPercentURL);
            displayOptionURLlookup.Add(fiftyPercentURL,"50PercentOffer");

            listOfURLS.Add(seventyFivePercentURL);
            displayOptionURLlookup.Add(seventyFivePercentURL,"75PercentOffer");


            CachingManager.instance.LoadImagesFromCacheOrWeb(listOfURLS.ToArray(), this,delegate(CachingManager.TextureRequest[] TextureRequests, object sender) {

                if(sender == this)
                {
                    _resourcesByDisplayOption = new Dictionary<string,Texture2D>();
                    foreach (CachingManager.TextureRequest request in TextureRequests )
                    {
                        _resourcesByDisplayOption.Add(displayOptionURLlookup[request.url], request.texture);
                    }

                    // Copies the map into fixed slots: 0 is the 50 percent offer and 1 is the 75
                    // percent offer, in the order getCoinStore passes them to the screen.
                    CoinStoreManager.instance._dynamicOfferResources[0] = _resourcesByDisplayOption["50PercentOffer"];
                    CoinStoreManager.instance._dynamicOfferResources[1] = _resourcesByDisplayOption["75PercentOffer"];

                    canStoreBeDsiplayed = true;
                }
            },delegate(object sender) { 
                if(sender == this)
                    { 
                        Debug.LogError("There was a faliure while trying to laod coinstore. Please try again later.");
                    }
            });
        }else {

             Debug.LogError("there was a problem in Jordan's code. Me sucks at writting parsers");
        }
    }

    void paerseOneClickStoreData(JSONObject data)
    {
        // Loads the two images one at a time, not as a batch, using a shared counter. It starts at
        // 2, each success decrements it, and the second success makes the store displayable.
        if(data.hasFieldOfType("PromotedPackImage", JSONObject.Type.STRING) && 
           data.hasFieldOfType("AdLogo", JSONObject.Type.STRING))
        {
            var numberOfTexturesToLoad = 2;

            _dynamicOfferResources = new Texture2D[numberOfTexturesToLoad];

            var promotedPackImageURL = data.GetField("PromotedPackImage").str;

            var adLogoURL = data.GetField("AdLogo").str;

            // No failure callback is given, and the caching manager skips null ones. A failed
            // image therefore leaves the counter above zero and the store unavailable.
            CachingManager.instance.LoadImageFromCacheOrWeb(promotedPackImageURL, this, delegate(Texture2D texture, object sender) {
            
                // Slot 0 holds the promoted pack image, and slot 1, filled below, holds the ad
                // logo.
                CoinStoreManager.instance._dynamicOfferResources[0] = texture;  
                numberOfTexturesToLoad--;
                
                if(numberOfTexturesToLoad == 0)
                {
                    canStoreBeDsiplayed = true;
                }
                
            }, null);

            CachingManager.instance.LoadImageFromCacheOrWeb(adLogoURL, this, delegate(Texture2D texture, object sender) {
            
                CoinStoreManager.instance._dynamicOfferResources[1] = texture;  
                numberOfTexturesToLoad--;
                
                if(numberOfTexturesToLoad == 0)
                {
                    canStoreBeDsiplayed = true;
                }
                
            }, null);


        }else
        {
            LogManager.instance.LogError("[CoinStoreManager]: Failed to parse storeData for oneclickStore");
        }
    }

    #region eventHandlers

    /// <summary>
    /// Subscribed only while a store is open, and shows the purchase-cancelled promotion.
    /// </summary>
    public void OnCoinStorePurchasedCancelled()
    {
      AdManager.instance.showPromotion(AdManager.PURCHASE_CANCELLED_PLACEMENT);
    }

    /// <summary>
    /// Only records that a purchase happened; the close handler reads the flag.
    /// </summary>
    public void onStorePurchase()
    {
        _didPurchase = true;
    }

    /// <summary>
    /// Runs when the screen reports closing. A store closed without a purchase shows an extra
    /// promotion before the general closing one, and the billing handlers added by getCoinStore are
    /// removed when a billing manager exists.
    /// </summary>
    void onCoinStoreClosed()
    {
        if (!_didPurchase)
        {
          AdManager.instance.showPromotion(AdManager.STORE_CLOSED_WITHOUT_BUYING_PLACEMENT);
        }

        isCoinStoreOpen = false;

        AdManager.instance.showPromotion(AdManager.STORE_CLOSED_PLACEMENT);

        if (BillingManager.sharedManager() != null)
        {
            BillingManager.sharedManager().OnPurchasedCancelled -= OnCoinStorePurchasedCancelled;
            BillingManager.sharedManager().OnPurchaseOccured -= onStorePurchase;
        }
    }
    #endregion


}
}
