/*
 * Holds one email promotion: coin amounts, an image URL and its texture, exposed through
 * IPromotionData. loadData reads coins and premium coins from a server JSON response, then
 * requires a top-level imageUrl and downloads that image through CachingManager. onSuccess is
 * called only after the texture arrives for this instance. isReadyToDisplay needs the URL, the
 * image in memory or cache, and a nonzero coin count, and loadPromotionTexture then hands the
 * texture to the caller.
 */
using System;
using UnityEngine;

namespace MelriRia
{
    public class EmailPromotionData : IPromotionData
    {
        /// <summary>
        /// Set by loadData's download callback just before onSuccess is called.
        /// </summary>
        public Texture2D emailPromotionTexture = null;
        /// <summary>
        /// Zero until loadData reads it; because readiness needs a nonzero value, a server value of
        /// 0 keeps the promotion not ready.
        /// </summary>
        public long coins = 0;

        public string saleId = string.Empty;
        public long Premiumcoins
        {
            get { return _Premiumcoins; }
            set { _Premiumcoins = value; }
        }

        private long _Premiumcoins = 0;

        /// <summary>
        /// Null until loadData finds an imageUrl; while it is null, isReadyToDisplay is false
        /// without asking the cache.
        /// </summary>
        string promotionUrl = null;

        private string _promotionType = PromotionManager.EMAIL_PROMOTION;
        private string _prefabName = "Email Coins Prefab";
        private string _promotionName = "Email";

        public bool isReadyToDisplay
        {
            get
            {
                // The null check comes first, so no cache lookup is made with a null URL.
                bool textureloaded = promotionUrl != null ? CachingManager.instance.hasImageInCache( promotionUrl ) || emailPromotionTexture != null : false;
                bool isValidServerData = coins != 0;
                return textureloaded && isValidServerData;
            }
        }

        public string[] visualIndicationTags
        {
            // This promotion has no visual indication tags and returns null.
            get { return null; }
        }

        public string promotionType
        {
            get
            {
                return _promotionType;
            }
        }

        public string prefabName
        {
            get
            {
                return _prefabName;
            }
        }

        public string promotionName
        {
            get
            {
                return _promotionName;
            }
        }

        public void loadPromotionTexture( Action<Texture2D> onLoad, Action onLoadFailed )
        {
            // When not ready, only an error is logged, and neither callback is called.
            if ( isReadyToDisplay )
            {
                if ( emailPromotionTexture != null )
                {
                    onLoad( emailPromotionTexture );
                }
                else
                {
                    CachingManager.instance.LoadImageFromCacheOrWeb( promotionUrl, this, ( texture, sender ) =>
                    {
                        onLoad( texture );
                    }, (sender)=>
                    {
                        onLoadFailed();
                    });
                }
            }
            else
            {
                LogManager.sharedManager.LogError( "EmailPromotionData::loadPromotionTexture->can't load not ready data" );
            }
        }

        /// <summary>
        /// Loads the data for this promotion
        /// </summary>
        /// <param name="data">Data.</param>
        /// <param name="placement">Placement.</param>
        /// <param name="onSuccess">On success.</param>
        public void loadData( JSONObject data, string placement, Action<IPromotionData, string> onSuccess, Action onFailure )
        {
            // success is only logged; missing coin fields do not call onFailure.
            bool success = true;

            // Checking that the Data JSON Object exists
            if ( data )
            {
                // Checking that the Response has been successful
                bool responseSucceeded = false;
                // "success" must be a bool field set to true; otherwise nothing below runs and
                // neither callback is called.
                if ( data.hasFieldOfType( "success", JSONObject.Type.BOOL ) )
                {
                    
                        JSONObject responseSucceededObject = data.GetField( "success");
                    
                    responseSucceeded = responseSucceededObject.b;
                }
                if ( responseSucceeded )
                {
                    // Coins are read only when "data" is an object and a top-level imageUrl string
                    // exists; otherwise the earlier coin values stay.
                    if ( data.hasFieldOfType( "data", JSONObject.Type.OBJECT ) )
                    {
                        if ( data.hasFieldOfType( "imageUrl", JSONObject.Type.STRING ) )
                        {
                            JSONObject dataObject = data.GetField( "data");
                            if ( dataObject.hasFieldOfType("coins", JSONObject.Type.NUMBER ) )
                            {
                                // The int cast truncates before the value is stored as a long, so
                                // 250.7 becomes 250.
                                this.coins = (int)dataObject.GetField("coins").n;
                            }
                            else
                            {
                                LogManager.instance.LogError( "EmailPromotionData::loadData->No field for coins" );
                                success = false;
                            }
                            if ( dataObject.hasFieldOfType("baseVipCoins", JSONObject.Type.NUMBER ) )
                            {
                                // baseVipCoins is stored as Premiumcoins; like coins, a missing
                                // field leaves the earlier value.
                                this.Premiumcoins = (int)dataObject.GetField("baseVipCoins").n;
                            }
                            else
                            {
                                LogManager.instance.LogError( "EmailPromotionData::loadData->No field for coins" );
                                success = false;
                            }
                        }
                    }

                    // Runs whenever the response succeeded, even if the data object check failed
                    // above; without an imageUrl the promotion fails.
                    if ( !data.hasFieldOfType( "imageUrl", JSONObject.Type.STRING ) )
                    {
                        LogManager.instance.LogError( "EmailPromotionData::loadData->No field for imageUrl" );
                        if ( onFailure != null )
                            onFailure();
                        return;
                    }
                    var promotionUrlObject = data.GetField("imageUrl");
                    // The URL is stored before the download, so isReadyToDisplay can check the
                    // cache even before the texture arrives.
                    promotionUrl = promotionUrlObject.str;
                    // Resetting success here means a missing coins field still ends in the SUCCESS
                    // log once an imageUrl exists.
                    success = true;
                    // LOAD CACHED IMAGE IF POSSIBLE
                    CachingManager.instance.LoadImageFromCacheOrWeb( promotionUrl, this, ( texture, sender ) =>
                    {
                        // The download finishes asynchronously, so onSuccess runs only after the
                        // texture is stored, and only for this instance's own request.
                        if ( sender == this )
                        {
                            emailPromotionTexture = texture;
                            if ( onSuccess != null )
                                onSuccess( this, placement );
                        }
                    }, ( sender ) =>
                    {
                        if ( sender == this )
                        {
                            LogManager.sharedManager.LogError( "EmailPromotionData::loadData->Promotion image wasn't found on server" );
                            // Since the texture has failed call the onFailure callback
                            if ( onFailure != null )
                            {
                                onFailure();
                            }
                        }
                    } );
                }
            }

            if ( success )
            {
                LogManager.instance.Log( "EmailPromotionData::loadData->SUCCESS" );
            }
        }
    }
}
