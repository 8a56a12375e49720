using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    /// <summary>
    /// Asks the server to confirm a purchase receipt before the coins are granted.
    /// </summary>
    public class PurchaseValidator
    {
        /// <summary>
        /// Validates a purchase based on the receipt
        /// </summary>
        /// <param name="player">The player</param>
        /// <param name="pack">The pack that purchase was made on (this object can be generated through the Dynamic No More Coins singleton)</param>
        /// <param name="reciept">The reciept of the purchase</param>
        /// <param name="onValidPurchase">Method that would be called if the purchase validation succeeds</param>
        /// <param name="onInvalidPurchase">Method that would be called if the purchase validation fails</param>
        public static void validatePurchase( Player player, CoinPackData pack, string reciept, Action onValidPurchase, Action onInvalidPurchase )
        {
            // Prepare the reporting
            Dictionary<string, string> reportData = Reporter.makeStandardReport( player );
            // Add data on the purchase
            Dictionary<string, string> purchaseData = new Dictionary<string, string>()
            {
                { "productId", pack.coinPackTag },
                { "coins",  pack.totalCoins.ToString()},
                { "priceCurrencyValue", pack.dollars.ToString() },
                { "receipt", reciept }
            };

            // Prepare the request
            ServerRequest request = ServerRequest.createRequest();
            // Report fields are added first, so purchase fields with the same name may overwrite
            // them, depending on addFields.
            request.addFields( reportData );
            request.addFields( purchaseData );
            request.sendRequest( "inAppRoute_payLoad", www =>
            {
                Debug.Log( "PurchaseValidator response:" + www.text );
                JSONObject responseData = new JSONObject( www.text );
                // Check that the response was successful
                if ( responseData )
                {
                    JSONObject dataObject = responseData.GetField( "data" );
                    if ( dataObject )
                    {
                        // Only a boolean true in the data field means valid.
                        if ( dataObject.b )
                        {
                            if ( onValidPurchase != null )
                            {
                                onValidPurchase();
                            }
                        }
                        else
                        {
                            if ( onInvalidPurchase != null )
                            {
                                onInvalidPurchase();
                            }
                        }
                    }

                }
            } );
        }
    }
}
