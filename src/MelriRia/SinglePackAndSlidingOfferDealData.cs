/*
 * Parses JSON data for two coin-pack promotions, a single pack deal and a sliding offer, into
 * IPromotionData objects that callers can query. For each class, loadData must run first. It
 * builds a CoinPackData from a pricing object and stores the image URL. It then asks
 * CachingManager for the image and reports through onSuccess or onFailure once the texture
 * arrives. After that, isReadyToDisplay holds only while both the pack and an image (cached or
 * already assigned) are present, and loadPromotionTexture relies on that check before handing a
 * texture back. Both classes parse the same pricing fields; the single pack also reads timer,
 * stock and close-button options, while the sliding offer reads visual tags.
 */
using System;
using System.Linq;
using System.Security;
using UnityEngine;

namespace MelriRia
{
    /// <summary>
    /// Holds one coin-pack promotion with an optional countdown, remaining-stock count and
    /// close-button setting; all runtime values come from loadData and are read-only to callers
    /// apart from the public fields.
    /// </summary>
    public class SinglePackDealData : IPromotionData
    {
        //Editor variables
        public Texture2D singlePackTexture;

        //Runtime variables
        public string saleId = A.j.afs(50777);
        /// <summary>
        /// Stays null until loadData finds both the pricing object and the image string;
        /// isReadyToDisplay and the image step of loadData both test it.
        /// </summary>
        public CoinPackData coinPack;

        /// <summary>
        /// Filled from optional fields in loadData; an absent field keeps the value from an earlier
        /// call, or zero/false on a new instance.
        /// </summary>
        private double timeLeftForPack;
        private int number_of_packsLeft;
        private bool displayTimeLeftForPack;
        private bool displayNumberOfPacksLeft;

        // custom
        private string imageURL;
        /// <summary>
        /// Fixed identifiers returned by promotionType, prefabName and promotionName; loadData
        /// never changes them.
        /// </summary>
        private string _promotionType = A.j.afs(81146);
        private string _prefabName = A.j.afs(93224);
        private string _promotionName = A.j.afs(93257);
        private long premiumcoins;                  // Premium coins
        private bool _showCloseButton;
        /// <summary>
        /// The close button is shown unless loadData reads an explicit false from the data.
        /// </summary>
        public SinglePackDealData()
        {
            this.showCloseButton = true;
        }

        public long Premiumcoins
        {
            get { return premiumcoins; }
            set { premiumcoins = value; }
        }
        /// <summary>
        /// True only when the pack was parsed and the image is reachable without a network fetch:
        /// imageURL must be set and either already cached or held in singlePackTexture. A texture
        /// assigned in the editor is not enough on its own while imageURL is still null.
        /// </summary>
        public bool isReadyToDisplay
        {
            get
            {
                bool readyImage = imageURL != null &&
                (CachingManager.instance.hasImageInCache(imageURL) || singlePackTexture != null);
                bool readyData = coinPack != null;
                return readyImage && readyData;
            }
        }

        /// <summary>
        /// This deal has no visual indication tags, so callers get null rather than an empty array.
        /// </summary>
        public string[] visualIndicationTags
        {
            get
            {
                return null;
            }
        }

        public string promotionType { get { return _promotionType; } }
        public string prefabName { get { return _prefabName; } }
        public string promotionName { get { return _promotionName; } }

        public bool showCloseButton
        {
            get
            {
                return _showCloseButton;
            }
            // Only the constructor and loadData change this value.
            private set
            {
                _showCloseButton = value;
            }
        }

        public double TimeLeftForPack { get { return timeLeftForPack; } }
        public int NumberOfPacksLeft { get { return number_of_packsLeft; } }
        public bool DisplayTimeLeftForPack { get { return displayTimeLeftForPack; } }
        public bool DisplayNumberOfPacksLeft { get { return displayNumberOfPacksLeft; } }

        /// <summary>
        /// Hands a texture to onLoad, using singlePackTexture directly when it is set and otherwise
        /// loading imageURL through CachingManager. When the promotion is not ready, only an error
        /// is logged and neither callback runs, so callers should check isReadyToDisplay first.
        /// </summary>
        public void loadPromotionTexture(Action<Texture2D> onLoad, Action onLoadFailed)
        {
            if (isReadyToDisplay)
            {
                if (singlePackTexture != null)
                {
                    onLoad(singlePackTexture);
                }
                else
                {
                    // These callbacks ignore the sender and forward any result, unlike the ones in
                    // loadData.
                    CachingManager.instance.LoadImageFromCacheOrWeb(imageURL, this, delegate (Texture2D texture, object sender)
                    {
                        onLoad(texture);
                    }, delegate (object sender)
                    {
                        onLoadFailed();
                    });
                }
            }
            else
            {
                LogManager.sharedManager.LogError(A.j.afs(92413));
            }
        }

        /// <summary>
        /// Parses the promotion from data. Work happens only when data passes JSONObject's bool
        /// conversion and carries an enabled flag that is true; otherwise nothing is built and no
        /// callback runs. The result reaches the caller only through onSuccess or onFailure after
        /// the image load; the success flag only decides which log line is written.
        /// </summary>
        public void loadData(JSONObject data, string placement, Action<IPromotionData, string> onSuccess, Action onFailure)
        {
            bool success = true;
            if (data)
            {
                bool isEnabled = false;
                // A missing or non-boolean enabled field counts as disabled.
                if (data.hasFieldOfType(A.j.afs(86020), JSONObject.Type.BOOL))
                {
                    JSONObject pIsEnabled = data.GetField(A.j.afs(86020));
                    isEnabled = pIsEnabled.b;
                }

                if (isEnabled)
                {
                    // The pack is built only if both the pricing object and the image string are
                    // present; if either is missing, the whole block is skipped.
                    if (data.hasFieldOfType(A.j.afs(89169), JSONObject.Type.OBJECT))
                    {
                        if (data.hasFieldOfType(A.j.afs(89178), JSONObject.Type.STRING))
                        {
                            JSONObject pricingPack = data.GetField(A.j.afs(89169));

                            /*Variables for Coin Packs*/
                            string tmp_pricepoint = string.Empty;
                            // These are the defaults passed to CoinPackData when a pricing field
                            // is absent or of another type. Such a field logs an error and clears
                            // success, but it does not stop the pack from being built.
                            double tmp_pack_mm_multiplier = 0;
                            int tmp_package_build_level = 0;
                            int tmp_package_build_subversion = 0;
                            int tmp_bonus_percent_coins = 0;

                            if (pricingPack.hasFieldOfType(A.j.afs(91185), JSONObject.Type.STRING))
                            {
                                tmp_pricepoint = pricingPack.GetField(A.j.afs(91185)).str;
                                // A price point that BillingManager does not know clears success
                                // without writing its own error log.
                                if (BillingManager.sharedManager().hasItem(tmp_pricepoint) == false)
                                {
                                    success = false;
                                }
                            }
                            else
                            {
                                LogManager.instance.LogError(A.j.afs(92486));
                                success = false;
                            }

                            if (pricingPack.hasFieldOfType(A.j.afs(87617), JSONObject.Type.NUMBER))
                            {
                                // .f reads the number as a float, which is widened here to double.
                                tmp_pack_mm_multiplier = pricingPack.GetField(A.j.afs(87617)).f;
                            }
                            else
                            {
                                LogManager.instance.LogError(A.j.afs(92563));
                                success = false;
                            }


                            if (pricingPack.hasFieldOfType(A.j.afs(87606), JSONObject.Type.NUMBER))
                            {
                                // The cast truncates toward zero, so 12.9 in the data becomes 12;
                                // the same holds for the other int fields.
                                tmp_package_build_level = (int)pricingPack.GetField(A.j.afs(87606)).n;
                            }
                            else
                            {
                                LogManager.instance.LogError(A.j.afs(92632));
                                success = false;
                            }

                            if (pricingPack.hasFieldOfType(A.j.afs(91461), JSONObject.Type.NUMBER))
                            {
                                tmp_package_build_subversion = (int)pricingPack.GetField(A.j.afs(91461)).n;
                            }
                            else
                            {
                                LogManager.instance.LogError(A.j.afs(92697));
                                success = false;
                            }

                            if (pricingPack.hasFieldOfType(A.j.afs(87632), JSONObject.Type.NUMBER))
                            {
                                tmp_bonus_percent_coins = (int)pricingPack.GetField(A.j.afs(87632)).n;
                            }
                            else
                            {
                                LogManager.instance.LogError(A.j.afs(92770));
                                success = false;
                            }

                            // The fields from here to the pack construction are optional: no error
                            // is logged when one is absent, and the current value stays.
                            if (data.hasFieldOfType(A.j.afs(89411), JSONObject.Type.BOOL))
                            {
                                showCloseButton = data.GetField(A.j.afs(89411)).b;
                            }

                            if (data.hasFieldOfType(A.j.afs(92849), JSONObject.Type.NUMBER))
                            {
                                timeLeftForPack = data.GetField(A.j.afs(92849)).n;
                            }

                            if (data.hasFieldOfType(A.j.afs(92880), JSONObject.Type.NUMBER))
                            {
                                number_of_packsLeft = (int)data.GetField(A.j.afs(92880)).n;
                            }

                            if (data.hasFieldOfType(A.j.afs(92915), JSONObject.Type.BOOL))
                            {
                                displayTimeLeftForPack = data.GetField(A.j.afs(92915)).b;
                            }

                            if (data.hasFieldOfType(A.j.afs(92960), JSONObject.Type.BOOL))
                            {
                                displayNumberOfPacksLeft = data.GetField(A.j.afs(92960)).b;
                            }

                            coinPack = new CoinPackData(tmp_pricepoint, tmp_pack_mm_multiplier, tmp_package_build_level, tmp_package_build_subversion, tmp_bonus_percent_coins);
                        }
                    }
                    // Only once a pack exists are the image URL, sale id and image load handled.
                    if (coinPack != null)
                    {
                        JSONObject image = data.GetField(A.j.afs(89178));
                        imageURL = image.str;
                        success = true;

                        // A missing sale id keeps the default value of saleId and only logs an
                        // error.
                        if (data.hasFieldOfType(A.j.afs(91660), JSONObject.Type.STRING))
                        {
                            saleId = data.GetField(A.j.afs(91660)).str;
                        }
                        else
                        {
                            LogManager.instance.LogError(A.j.afs(93009));
                        }

                        // Fetches the image from cache or web and keeps it in singlePackTexture,
                        // which then lets loadPromotionTexture hand it over without a second load.
                        CachingManager.instance.LoadImageFromCacheOrWeb(imageURL, this, delegate (Texture2D texture, object sender)
                        {
                            // Callbacks whose sender is not this instance are ignored, so neither
                            // onSuccess nor onFailure runs for them. On success, the instance
                            // itself is passed to onSuccess together with the placement it was
                            // loaded for.
                            if (sender == this)
                            {
                                singlePackTexture = texture;
                                if (onSuccess != null)
                                {
                                    onSuccess((IPromotionData)sender, placement);
                                }
                            }
                        },
                        delegate (object sender)
                        {
                            if (sender == this)
                            {
                                LogManager.sharedManager.LogError(A.j.afs(109357));
                                // A null callback is allowed and is simply skipped.
                                if (onFailure != null)
                                {
                                    onFailure();
                                }
                            }
                        });
                    }
                }
            }

            // This only logs; the method returns nothing, so this outcome is not visible to the
            // caller.
            if (success == false)
            {
                LogManager.instance.LogError(A.j.afs(93076));
            }
            else
            {
                LogManager.instance.Log(A.j.afs(93149));
            }
        }
    }

    /// <summary>
    /// Sliding offer promotion with the same pricing pack and image as SinglePackDealData, plus an
    /// optional list of visual indication tags; it has no close-button, timer or stock settings.
    /// </summary>
    public class SlidingOfferDealData : IPromotionData
    {
        //Editor variables
        public Texture2D singlePackTexture;
        public string saleId = A.j.afs(50777);
        public CoinPackData coinPack;

        //Runtime variables
        private string imageURL;
        /// <summary>
        /// Stays null unless loadData finds a tag array.
        /// </summary>
        private string[] visualIndicationTags_;

        private string _promotionType = A.j.afs(57822);
        private string _prefabName = A.j.afs(93992);
        private string _promotionName = A.j.afs(94029);

        public SlidingOfferDealData()
        {
        }

        public string [] visualIndicationTags { get { return visualIndicationTags_; } private set { visualIndicationTags_ = value; } }

        /// <summary>
        /// Uses the same readiness rule as the single pack deal: a parsed pack plus an image URL
        /// that is cached or already loaded into singlePackTexture.
        /// </summary>
        public bool isReadyToDisplay
        {
            get
            {
                bool readyImage = imageURL != null &&
                (CachingManager.instance.hasImageInCache(imageURL) || singlePackTexture != null);
                bool readyData = coinPack != null;
                return readyImage && readyData;
            }
        }

        public string promotionType { get { return _promotionType; } }
        public string prefabName { get { return _prefabName; } }
        public string promotionName { get { return _promotionName; } }

        /// <summary>
        /// Behaves as in SinglePackDealData: it passes the held texture directly, otherwise loads
        /// through CachingManager; when not ready it logs and calls neither callback.
        /// </summary>
        public void loadPromotionTexture(Action<Texture2D> onLoad, Action onLoadFailed)
        {
            if (isReadyToDisplay)
            {
                if (singlePackTexture != null)
                    onLoad(singlePackTexture);
                else
                { // Load Texture from image URL if singlePackTexture is empty
                    CachingManager.instance.LoadImageFromCacheOrWeb(imageURL, this, delegate (Texture2D texture, object sender)
                    {
                        onLoad(texture);
                    }, delegate (object sender)
                    {
                        onLoadFailed();
                    });
                }
            }
            else
            {
                LogManager.sharedManager.LogError(A.j.afs(93300));
            }
        }

        /// <summary>
        /// Follows the same parsing flow as SinglePackDealData.loadData, except that it reads
        /// visual tags instead of timer, stock and close-button options.
        /// </summary>
        public void loadData(JSONObject data, string placement, Action<IPromotionData, string> onSuccess, Action onFailure)
        {
            bool success = true;
            if (data)
            {
                bool isEnabled = false;
                if (data.hasFieldOfType(A.j.afs(86020), JSONObject.Type.BOOL))
                {
                    JSONObject pIsEnabled = data.GetField(A.j.afs(86020));
                    isEnabled = pIsEnabled.b;
                }

                if (isEnabled)
                {
                    if (data.hasFieldOfType(A.j.afs(89169), JSONObject.Type.OBJECT))
                    {
                        if (data.hasFieldOfType(A.j.afs(89178), JSONObject.Type.STRING))
                        {
                            JSONObject pPricingPack = data.GetField(A.j.afs(89169));

                            /*Variables for Coin Packs*/
                            string tmp_pricepoint = string.Empty;
                            double tmp_pack_mm_multiplier = 0;
                            int tmp_package_build_level = 0;
                            int tmp_package_build_subversion = 0;
                            int tmp_bonus_percent_coins = 0;

                            if (pPricingPack.hasFieldOfType(A.j.afs(91185), JSONObject.Type.STRING))
                            {
                                tmp_pricepoint = pPricingPack.GetField(A.j.afs(91185)).str;
                                if (BillingManager.sharedManager().hasItem(tmp_pricepoint) == false)
                                {
                                    success = false;
                                }
                            }
                            else
                            {
                                LogManager.instance.LogError(A.j.afs(93375));
                                success = false;
                            }

                            if (pPricingPack.hasFieldOfType(A.j.afs(87617), JSONObject.Type.NUMBER))
                            {
                                tmp_pack_mm_multiplier = pPricingPack.GetField(A.j.afs(87617)).f;
                            }
                            else
                            {
                                LogManager.instance.LogError(A.j.afs(93454));
                                success = false;
                            }

                            if (pPricingPack.hasFieldOfType(A.j.afs(87606), JSONObject.Type.NUMBER))
                            {
                                tmp_package_build_level = (int)pPricingPack.GetField(A.j.afs(87606)).n;
                            }
                            else
                            {
                                LogManager.instance.LogError(A.j.afs(93525));
                                success = false;
                            }

                            if (pPricingPack.hasFieldOfType(A.j.afs(91461), JSONObject.Type.NUMBER))
                            {
                                tmp_package_build_subversion = (int)pPricingPack.GetField(A.j.afs(91461)).n;
                            }
                            else
                            {
                                LogManager.instance.LogError(A.j.afs(93592));
                                success = false;
                            }

                            // Here a missing bonus percent logs an error but leaves success
                            // unchanged, and the bonus stays 0.
                            if (pPricingPack.hasFieldOfType(A.j.afs(87632), JSONObject.Type.NUMBER))
                            {
                                tmp_bonus_percent_coins = (int)pPricingPack.GetField(A.j.afs(87632)).n;
                            }
                            else
                            {
                                LogManager.instance.LogError(A.j.afs(93667));
                            }

                            coinPack = new CoinPackData(tmp_pricepoint, tmp_pack_mm_multiplier, tmp_package_build_level, tmp_package_build_subversion, tmp_bonus_percent_coins);
                        }
                    }
                    if (coinPack != null)
                    {
                        JSONObject image = data.GetField(A.j.afs(89178));
                        imageURL = image.str;
                        success = true;

                        // The tag array replaces visualIndicationTags with one entry per element,
                        // taken from each element's str value; without the array, the tags from
                        // before stay.
                        if (data.hasFieldOfType(A.j.afs(93748), JSONObject.Type.ARRAY))
                        {
                            JSONObject pTags = data.GetField(A.j.afs(93748));
                            visualIndicationTags = new string[pTags.Count];
                            for (int i = 0; i < visualIndicationTags.Length; i++)
                            {
                                visualIndicationTags[i] = pTags[i].str;
                            }
                        }

                        if (data.hasFieldOfType(A.j.afs(91660), JSONObject.Type.STRING))
                        {
                            saleId = data.GetField(A.j.afs(91660)).str;
                        }
                        else
                        {
                            // The error text carries HasField's result: true means the sale id
                            // field exists but is not a string, and false means it is absent.
                            LogManager.instance.LogError(A.j.afs(93769) + data.HasField(A.j.afs(91660)));
                        }

                        // As in the single pack deal, the loaded image is kept in
                        // singlePackTexture, and only callbacks reporting this instance as sender
                        // are acted on.
                        CachingManager.instance.LoadImageFromCacheOrWeb(imageURL, this, delegate (Texture2D texture, object sender)
                        {
                            if (sender == this)
                            {
                                singlePackTexture = texture;
                                if (onSuccess != null)
                                {
                                    onSuccess((IPromotionData)sender, placement);
                                }
                            }
                        },
                        delegate (object sender)
                        {
                            if (sender == this)
                            {
                                LogManager.sharedManager.LogError(A.j.afs(109357));
                                if (onFailure != null)
                                {
                                    onFailure();
                                }
                            }
                        });
                    }
                }
            }

            // Only logs; callers learn the outcome through the callbacks, not from this flag.
            if (success == false)
            {
                LogManager.instance.LogError(A.j.afs(93840));
            }
            else
            {
                LogManager.instance.Log(A.j.afs(93915));
            }
        }
    }
}
