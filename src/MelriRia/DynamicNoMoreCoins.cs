/*
 * Polls the server for a set of coin packs plus a promotional image and title, and supplies them
 * for display. pollServer sends the request, and responseHandler checks the JSON and turns each
 * pack into CoinPackData, keeping only ids that BillingManager's singleton knows. The cached list,
 * title and image URL are replaced only when every pack parses, and the image download starts at
 * that point. OnLoadResponse keeps the texture. isReadyToDisplay needs that texture or a cached
 * copy of the image, plus at least one pack, before loadDynamicNoMoreCoinsTexture will hand
 * texture and title to a caller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class DynamicNoMoreCoins
    {
        #region Members
        /// <summary>
        /// Set only by OnLoadResponse, for requests this instance started.
        /// </summary>
        private Texture2D _noMoreCoinsTexture;

        /// <summary>
        /// Replaced only by a poll in which every pack parsed.
        /// </summary>
        private string noMoreCoinsTextureUrl = string.Empty;
        private List<CoinPackData> coinPacksList = new List<CoinPackData>();

        /// <summary>
        /// Default title, kept unless a fully valid response carries a string "title" field.
        /// </summary>
        string mTitle = "PLEASE HELP!";
        #endregion

        /// <summary>
        /// True when the image is in memory or in the cache and at least one pack is held; a valid
        /// response with an empty "data" array therefore stays not ready.
        /// </summary>
        public bool isReadyToDisplay
        {
            get
            {
                bool textureloaded = CachingManager.instance.hasImageInCache( noMoreCoinsTextureUrl ) || _noMoreCoinsTexture != null;
                return textureloaded && 0 < coinPacksList.Count;
            }
        }

        /// <summary>
        /// Loads the dynamic no more coins texture.
        /// </summary>
        /// <param name="onLoad">On load.</param>
        /// <param name="onLoadFailed">On load failed.</param>
        public void loadDynamicNoMoreCoinsTexture( Action<Texture2D, string> onLoad, Action onLoadFailed )
        {
            // When not ready, only an error is logged, and neither onLoad nor onLoadFailed is
            // called.
            if ( isReadyToDisplay )
            {
                if ( _noMoreCoinsTexture != null )
                {
                    onLoad( _noMoreCoinsTexture, mTitle );
                }
                else
                {
                    // Readiness means the image is cached here, so CachingManager should load it
                    // from the cache; mTitle is read when the callback runs, not when this call is
                    // made.
                    CachingManager.instance.LoadImageFromCacheOrWeb( noMoreCoinsTextureUrl, this, ( texture, sender ) =>
                    {
                        onLoad( texture, mTitle );
                    }, ( sender ) =>
                    {
                        onLoadFailed();
                    } );
                }
            }
            else
            {
                LogManager.sharedManager.LogError( "DynamicNoMoreCoins::loadDynamicNoMoreCoinsTexture->can't load not ready data" );
            }
        }

        public List<CoinPackData> getCoinPacks()
        {
            // Returns the live list; a later successful poll assigns a new list to the field, so a
            // list returned earlier is not updated.
            return coinPacksList;
        }
           

            
            #region Promotion Poller
        /// <summary>
        /// Polls the server for promotion data
        /// </summary>
        public void pollServer(IPlayer player)
            {
                // Builds the standard request for the player and sends it to the
                // "inAppPack_payload" route; the reply goes to responseHandler, a failure to
                // onPollFailure.
                ServerRequest request = Reporter.getStandardServerRequest(player);
                request.sendRequest( "inAppPack_payload", responseHandler, onPollFailure );
            }

        private void responseHandler( ServerResponse www )
            {
                LogManager.instance.Log( www.text );
                JSONObject dataObject = new JSONObject( www.text );
                // Start with supposing it's bad
                bool success = false;

                // Checking that the Data JSON Object exists
                if ( dataObject )
                {
                // Checking that the Response has been successful
                bool responseSucceeded = false;
					// "success" must be present as a bool and true; a missing field or one of
					// another type counts as failure.
					if ( dataObject.hasFieldOfType( "success", JSONObject.Type.BOOL ) )
					{
						JSONObject responseSucceededObject = dataObject.GetField( "success" );
                        responseSucceeded = responseSucceededObject.b;
					}
                    if ( responseSucceeded )
                    {
                            // Both a "data" array and a top-level string "imageUrl" are required;
                            // without either, success stays false and no cached state changes.
                            if ( dataObject.hasFieldOfType( "data", JSONObject.Type.ARRAY ) )
                            {
                                if ( dataObject.hasFieldOfType( "imageUrl", JSONObject.Type.STRING ) )
                                {
                                    JSONObject packs = dataObject.GetField( "data");
                                    bool allPacksSuccess = false;
                                    List<CoinPackData> dataList = new List<CoinPackData>();

                                    for ( int i = 0; i < packs.Count; ++i )
                                    {
                                        JSONObject pack = packs[i];

                                        string packTag = string.Empty;
                                        // Unknown pack ids are skipped without a log line, unlike
                                        // packs missing a field.
                                        if ( pack.hasFieldOfType( "packId", JSONObject.Type.STRING ) )
                                        {
                                            packTag = pack.GetField( "packId" ).str;
                                            // attempt to check if the pack is a valid product - otherwise continue
                                            if ( !BillingManager.sharedManager().hasItem( packTag ) )
                                            {
                                                continue;
                                            }
                                        }
                                        else
                                        {
                                            LogManager.instance.LogError( "DynamicNoMoreCoins::responseHandler->No field for packId" );
                                            continue;
                                        }

                                        double packPrice = 0.0;
                                        if ( pack.hasFieldOfType( "priceCurrencyValue", JSONObject.Type.NUMBER ) )
                                        {
                                            // The price is read through the float accessor and
                                            // widened to double.
                                            packPrice = pack.GetField( "priceCurrencyValue").f;
                                        }
                                        else
                                        {
                                            LogManager.instance.LogError( "DynamicNoMoreCoins::responseHandler->No field for priceCurrencyValue" );
                                            continue;
                                        }

                                        int packRegularCoins = 0;
                                        if ( pack.hasFieldOfType( "coins", JSONObject.Type.NUMBER ) )
                                        {
                                            // The int cast truncates, so a value of 99.9 becomes
                                            // 99 coins.
                                            packRegularCoins = (int)pack.GetField( "coins").n;
                                        }
                                        else
                                        {
                                            LogManager.instance.LogError( "DynamicNoMoreCoins::responseHandler->No field for coins" );
                                            continue;
                                        }

                                        int packBookValueCoins = 0;
                                        if ( pack.hasFieldOfType( "bookValueCoins", JSONObject.Type.NUMBER ) )
                                        {
                                            packBookValueCoins = (int)pack.GetField( "bookValueCoins" ).n;
                                        }
                                        else
                                        {
                                            LogManager.instance.LogError( "DynamicNoMoreCoins::responseHandler->No field for bookValueCoins" );
                                            continue;
                                        }

                                        // baseVipCoins is optional: when it is missing, the pack
                                        // is still kept with 0 premium coins.
                                        int packVipCoins = 0;
                                        if ( pack.hasFieldOfType( "baseVipCoins", JSONObject.Type.NUMBER ) )
                                        {
                                            packVipCoins = (int)pack.GetField( "baseVipCoins" ).n;
                                        }
                                        else
                                        {
                                            LogManager.instance.LogError( "DynamicNoMoreCoins::responseHandler->No field for baseVipCoins" );
                                        }
                                        // bookValueCoins goes in as freeCoins, so it counts toward
                                        // totalCoins; baseVipCoins becomes premiumCoins.
                                        var dynamicPackData = new CoinPackData( packTag, packPrice, packRegularCoins, packBookValueCoins, packVipCoins );
                                        dataList.Add( dynamicPackData );
                                    }

                                    // All or nothing: with 3 packs and one unknown id, dataList
                                    // has 2 entries against 3, so the earlier list, title and URL
                                    // stay. An empty array gives 0 equals 0 and is accepted.
                                    if ( dataList.Count == packs.Count )
                                    {
                                        allPacksSuccess = true;
                                    }

                                    if ( allPacksSuccess )
                                    {
                                        // The list is replaced before the title and URL, and the
                                        // image download is started only after all three are set.
                                        coinPacksList = dataList;
                                        var imageUrlObject = dataObject.GetField( "imageUrl");
                                        if ( dataObject.hasFieldOfType( "title", JSONObject.Type.STRING ) )
                                        {
                                            mTitle = dataObject.GetField( "title" ).str;
                                        }
                                        else
                                        {
                                            LogManager.instance.LogError( "DynamicNoMoreCoins::responseHandler->No title" );
                                        }

                                        // NOW PARSE THE ATTACHED IMAGE DATA
                                        noMoreCoinsTextureUrl = imageUrlObject.str;
                                        // Success means the download was started; its result does
                                        // not change the logged outcome.
                                        success = true;

                                        // LOAD CACHED IMAGE IF POSSIBLE
                                        CachingManager.instance.LoadImageFromCacheOrWeb( noMoreCoinsTextureUrl, this, OnLoadResponse, OnLoadFailed );
                                    }
                                }
                        }
                    }
                }

                if ( !success )
                {
                    LogManager.instance.LogError( "DynamicNoMoreCoins::responseHandler->FAILED" );
                }
                else
                {
                    LogManager.instance.Log( "DynamicNoMoreCoins::responseHandler->SUCCESS" );
                }
            }

            // And the FAIL response handler
            private static void onPollFailure( ServerResponse www )
            {
                // Only logs; the cached packs, title and URL stay as they were.
                LogManager.instance.LogWarnning( "Response failed" );
            }

            // Promotion texture loading response handler
            private void OnLoadResponse( Texture2D texture, object sender )
            {
                // Callbacks for a different sender are ignored, so only this instance's request
                // sets the texture.
                if ( sender == this )
                {
                    _noMoreCoinsTexture = texture;
                }
            }

            // And the FAIL response handler
            private void OnLoadFailed( object sender )
            {
                if ( sender == this )
                {
                    LogManager.sharedManager.LogError( "DynamicNoMoreCoins::OnLoadFailed->No image in server" );
                }
            }
            #endregion


        }
}
