/*
 * Holds the coin store's catalogue and refreshes it from the server. The constructor seeds six
 * standard packs and five premium packs at fixed prices. LoadDailySale sends a "buycoins" request,
 * and its callback updates the sale image, default pack, sale id and per-pack amounts in place and
 * passes the store type to CoinStoreManager. Read the lists after the completion callback, since
 * the response changes the same CoinPackData objects.
 */
using System;
using System.Collections.Generic;

using MelriRia;

public class CoinStoreService
{
	/// <summary>
	/// Ordered from most to least expensive. The server's "pack1", "pack2"… keys update entries by
	/// position, so reordering this list changes which pack each server entry updates.
	/// </summary>
	public List<MelriRia.CoinPackData> coinPacks { get; private set; }
	/// <summary>
	/// Ordered from cheapest to most expensive, the reverse of coinPacks. Server keys "pack1"… map
	/// onto it by position as well.
	/// </summary>
	public List<MelriRia.CoinPackData> premiumCoinPacks { get; private set; }
	public string salePromoImageURL { get; private set; }
	public string defaultCoinPack { get; private set; }
	/// <summary>
	/// Stays "0" until a response supplies "sale_id" as a string.
	/// </summary>
	public string sale_id { get; private set; }

	public CoinStoreService()
	{
		coinPacks = new List<CoinPackData>();
		// Each product id joins the app id and a price tag, so the 99.99 pack gets "com.{app
		// id}.s99" and the 0.99 pack gets "s0". Standard packs pass zero as the last constructor
		// argument; premium packs pass a non-zero one.
		coinPacks.Add(new CoinPackData(String.Format("com.{0}.s{1}", GameConfig.data.APP_ID, 99), 99.99, 500000, 3500000, 0));
		coinPacks.Add(new CoinPackData(String.Format("com.{0}.s{1}", GameConfig.data.APP_ID, 49), 49.99, 250000, 1250000, 0));
		coinPacks.Add(new CoinPackData(String.Format("com.{0}.s{1}", GameConfig.data.APP_ID, 19), 19.99, 100000,  400000, 0));
		coinPacks.Add(new CoinPackData(String.Format("com.{0}.s{1}", GameConfig.data.APP_ID, 9), 9.99, 50000,  150000, 0));
		coinPacks.Add(new CoinPackData(String.Format("com.{0}.s{1}", GameConfig.data.APP_ID, 4), 4.99, 25000,   50000, 0));
		coinPacks.Add(new CoinPackData(String.Format("com.{0}.s{1}", GameConfig.data.APP_ID, 0), 0.99, 5000,    5000, 0));

		premiumCoinPacks = new List<CoinPackData>();
		premiumCoinPacks.Add(new CoinPackData(String.Format("com.{0}.s{1}", GameConfig.data.APP_ID, 4), 4.99,      0,      0, 20));
		premiumCoinPacks.Add(new CoinPackData(String.Format("com.{0}.s{1}", GameConfig.data.APP_ID, 9), 9.99,      0,      0, 30));
		premiumCoinPacks.Add(new CoinPackData(String.Format("com.{0}.s{1}", GameConfig.data.APP_ID, 19), 19.99,     0,      0, 40));
		premiumCoinPacks.Add(new CoinPackData(String.Format("com.{0}.s{1}", GameConfig.data.APP_ID, 49), 49.99,     0,      0, 50));
		premiumCoinPacks.Add(new CoinPackData(String.Format("com.{0}.s{1}", GameConfig.data.APP_ID, 99), 99.99,     0,      0, 100));

		salePromoImageURL = null;
		sale_id = "0";
	}

	public delegate void OnCompletion ();
	
	public void LoadDailySale(Player player, OnCompletion onCompletion) {
		ServerRequest request = MelriRia.Reporter.getStandardServerRequest(player);
		request.sendRequest(
			"buycoins",
			(ServerResponse www) =>
			{
				MelriRia.LogManager.sharedManager.Log("response www.text: " + www.text);
				// If the text does not parse to a truthy JSONObject, nothing is updated and
				// onCompletion is never called.
				JSONObject json = new JSONObject(www.text);
				if (json) 
				{
					JSONObject sale_image = json.GetField("sale_image");
					if (sale_image) 
					{
						this.salePromoImageURL = sale_image.str;
					}
					
					JSONObject defaultCoinPack = json.GetField("default_coinpack");
					if (defaultCoinPack) 
					{
						this.defaultCoinPack = defaultCoinPack.str;
					}
					
					if (json.hasFieldOfType("store_type", JSONObject.Type.STRING))
					{
						string store_type = json.GetField("store_type").str;
						// An empty object is used when promotion_data is missing or not an object,
						// so parse gets non-null data on this branch.
						JSONObject promotion_data = new JSONObject();
						if(json.hasFieldOfType("promotion_data", JSONObject.Type.OBJECT))
						{
							promotion_data = json.GetField("promotion_data");
						}
						MelriRia.CoinStoreManager.instance.parse(store_type, promotion_data);
					}
					else
					{
						MelriRia.LogManager.instance.LogWarnning("\"store_type\" was not sent from the server.");
						// Without a store type, the store falls back to the regular type with null
						// promotion data.
						MelriRia.CoinStoreManager.instance.parse(MelriRia.CoinStoreManager.REGULAR_STORE_TYPE_STRING, null);
					}
					
					if (json.hasFieldOfType("sale_id", JSONObject.Type.STRING))
					{
						this.sale_id = json.GetField("sale_id").str;
					}
					else
					{
						MelriRia.LogManager.instance.LogError("\"sale_id\" was not sent from the server.");
					}
					
					JSONObject pack = json.GetField("pack");
					if (pack) 
					{
						int i = 1;
						// The loop is bounded by the local list size, so server packs beyond six
						// are ignored and a missing key leaves that pack unchanged. For example,
						// "pack1" updates coinPacks[0], the 99.99 pack.
						while (i <= this.coinPacks.Count) 
						{
							JSONObject specificCoinPack = pack.GetField("pack" + i);
							if (specificCoinPack) 
							{
								JSONObject specificCoinPack_dollars = specificCoinPack.GetField("dollars");
								JSONObject specificCoinPack_free = specificCoinPack.GetField("free");
								JSONObject displayProperties = specificCoinPack.GetField("display_properties");
								
								CoinPackData packInPackArray = this.coinPacks[i - 1];
								// Amounts change only when both fields are present, so a pack is
								// never half updated. The numbers are truncated to int.
								if (specificCoinPack_dollars && specificCoinPack_free) {
									packInPackArray.coins = (int)specificCoinPack_dollars.n;
									packInPackArray.freeCoins = (int)specificCoinPack_free.n;
								}
								
								if(displayProperties != null)
								{
									foreach(JSONObject json_element in displayProperties.list)
									{
										if(json_element.IsString)
											packInPackArray.DisplayProperties.Add(json_element.str);
									}
								}
							}
							i++;
						}
					}
					
					JSONObject premium_pack = json.GetField("premium_pack");
					if(premium_pack)
					{
						int i = 1;
						while (i <= premium_pack.Count) 
						{
							JSONObject premium_specificCoinPack = premium_pack.GetField("pack" + i);
							
							if (premium_specificCoinPack) 
							{
								JSONObject premium_specificCoinPack_coins = premium_specificCoinPack.GetField("premium_coins");
								JSONObject premium_specificCoinPack_tag = premium_specificCoinPack.GetField("tag");
								JSONObject premium_specificCoinPack_dollars = premium_specificCoinPack.GetField("dollars");
								
								JSONObject displayProperties = premium_specificCoinPack.GetField("display_properties");
								
								CoinPackData packInPackArray = this.premiumCoinPacks[i - 1];
								
								// Price, premium amount and tag are replaced only when all three
								// fields are present.
								if (premium_specificCoinPack_coins &&
									premium_specificCoinPack_tag &&
									premium_specificCoinPack_dollars) 
								{
									packInPackArray.premiumCoins = (int)premium_specificCoinPack_coins.n;
									packInPackArray.coinPackTag = premium_specificCoinPack_tag.str;
									packInPackArray.dollars = premium_specificCoinPack_dollars.n;
								}
								
								// Cleared first, so only the display properties from this response
								// remain.
								packInPackArray.DisplayProperties.Clear();
								if(displayProperties != null)
								{
									foreach(JSONObject json_element in displayProperties.list)
									{
										if(json_element.IsString)
											packInPackArray.DisplayProperties.Add(json_element.str);
									}
								}
							}
							i++;
						}
					} else {
						UnityEngine.Debug.LogError("~~~~~`Change this to log error once premium_pack key is sent in response.~~~~~~~~~~~~~~~~~~~~~~~~~~`");
						
					}
					
					onCompletion();
				}
			}
		);
	}
}
