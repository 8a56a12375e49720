/*
 * Shows a no-more-coins offer as one background image with hit areas laid over it. Create loads
 * and parents the prefab and hands it the coin packs. Construct then sets the background and adds
 * these areas: a full-image area that closes, a close button, and a bottom strip that closes and
 * then calls onOpenCoinStore. It also adds one area per pack, which buys that pack and passes the
 * pack, receipt and sale id to onPurchase. Start sets the screen field that the click handlers and
 * Close use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    [RequireComponent(typeof(Screen))]
    public class DynamicNoMoreCoinsScreen : MonoBehaviour
    {
        public GameObject backgroundObject;
        public GameObject UIItemPrefab;
        public GameObject closeButtonObject;
        public Action onOpenCoinStore;
        public Action<CoinPackData, string, string> onPurchase;
        private Screen screen;
        private List<CoinPackData> coinPacks;
        private string saleId;
        private Dictionary<string, GameObject> objects;


        private void OnDestroy()
        {
            this.onOpenCoinStore = null;
        }

        /// <summary>
        /// Sets the packs before returning, because Construct lays out one area per pack.
        /// </summary>
        public static DynamicNoMoreCoinsScreen Create(List<CoinPackData> coinPacks, Transform parent, string resourceRequestTag)
        {
            GameObject prefab = ResourceManager.sharedManager.LoadPrefab("Prfb_DynamicNoMoreCoinsScreen_v1_11.12.15", resourceRequestTag);
            GameObject o = (GameObject)Instantiate(prefab);
            o.transform.parent = parent;

            DynamicNoMoreCoinsScreen screen = o.GetComponent<DynamicNoMoreCoinsScreen>();
            screen.setCoinPacks(coinPacks);
            return screen;
        }

        private void setCoinPacks(List<CoinPackData> coinPacks)
        {
            this.coinPacks = coinPacks;
        }

        public void Construct(Texture2D backgroundImage, string saleId)
        {
            this.saleId = saleId;

            objects = new Dictionary<string, GameObject>();
            SpriteRenderer sr = backgroundObject.GetComponent<SpriteRenderer>();
            // Uses one pixel per unit, so the layout below works in texture pixels.
            sr.sprite = Sprite.Create(backgroundImage, new Rect(0f, 0f, backgroundImage.width, backgroundImage.height), new Vector2(0.5f, 0.5f), 1f);

            addButtonAt(sr.transform.position, new Vector2(backgroundImage.width, backgroundImage.height), null, 1f, (id) =>
                {
                    screen.Close();
                });

            // Gives the image's top-right corner in local space, with integer halves. For an
            // 800x600 image at the origin this is (400, 300), which puts the close button at (360,
            // 260, -5).
            Vector3 backgroundPosition = sr.transform.localPosition + new Vector3(backgroundImage.width / 2, backgroundImage.height / 2);
            closeButtonObject.transform.localPosition = new Vector3(backgroundPosition.x - 40, backgroundPosition.y - 40, -5);
            tk2dUIItem button = closeButtonObject.GetComponent<tk2dUIItem>();
            button.OnClick += () =>
                {
                    screen.Close();
                };

            // Gives the bottom edge centre. The buy strip is one sixth of the height and is
            // centred half its height above that edge: for height 600 the strip is 100 tall and
            // its centre sits 50 above the bottom.
            Vector3 barOffset = sr.transform.position - new Vector3(0, backgroundImage.height * 0.5f);

            Vector3 buyButtonPosition = barOffset + new Vector3(0, (backgroundImage.height / 6) * 0.5f);
            addButtonAt(buyButtonPosition, new Vector2(backgroundImage.width, backgroundImage.height / 6), null, 2f, (id) =>
                {
                    screen.Close(() =>
                        {
                            if (onOpenCoinStore != null)
                                onOpenCoinStore();
                        });
                });

            int max = coinPacks.Count;
            for (int i = 0; i < max; i++)
            {
                // Columns of equal width are centred on odd multiples of width/(2*max). For width
                // 800 and four packs the centres are -300, -100, 100 and 300 from the image
                // centre, and each area is 200 wide and 400 tall, leaving the top and bottom
                // sixths free. With no packs the loop, and its division by max, never runs.
                Vector3 position = sr.transform.position - new Vector3(backgroundImage.width * 0.5f, 0) + new Vector3((backgroundImage.width / (max * 2)) * (i * 2 + 1), 0);
                addButtonAt(position, new Vector2(backgroundImage.width / max, backgroundImage.height - (backgroundImage.height / 6) * 2), coinPacks[i].coinPackTag, 2f, (id) =>
                    {
                        // A press while the screen is closing starts no purchase.
                        if (!screen.isClosing)
                        {
                            BillingManager.sharedManager().Buy(id, (purchasedItem, reciept) =>
                                {
                                    // The pack is matched on the purchased item's Id rather than
                                    // on the pressed area's tag.
                                    CoinPackData pack = getCoinPackByTag(purchasedItem);
                                    onPurchase(pack, reciept, this.saleId);
                                });
                        }
                    });
            }
        }

        private CoinPackData getCoinPackByTag(string coinPackTag)
        {
            CoinPackData pack = coinPacks.Find(x => x.coinPackTag == coinPackTag);
            return pack;
        }

        private CoinPackData getCoinPackByTag(PurchasableItem item)
        {
            CoinPackData pack = coinPacks.Find(x => x.coinPackTag == item.Id);
            return pack;
        }

        /// <summary>
        /// Returns the position of the area added for that pack tag, or Vector3.zero for an unknown
        /// tag.
        /// </summary>
        public Vector3 getPurchasedItemPoistion(string identifier)
        {
            if (objects.ContainsKey(identifier))
            {
                return objects[identifier].transform.position;
            }
            return Vector3.zero;
        }

        public void Close()
        {
            screen.Close();
        }

        /// <summary>
        /// Stores only areas that have a tag, keyed by it, so a repeated tag makes Dictionary.Add
        /// throw. The z value sets the collider's depth, and each press passes the area's tag to
        /// onPress, or null for an untagged area.
        /// </summary>
        private void addButtonAt(Vector3 position, Vector2 size, string identifier, float z, Action<string> onPress)
        {
            GameObject buttonObject = (GameObject)Instantiate(UIItemPrefab);

            if (identifier != null)
            {
                objects.Add(identifier, buttonObject);
            }

            BoxCollider b = buttonObject.GetComponent<BoxCollider>();
            b.size = new Vector3(size.x, size.y, z);
            buttonObject.transform.position = position;
            buttonObject.transform.parent = this.transform;

            tk2dUIItem button = buttonObject.GetComponent<tk2dUIItem>();
            button.OnClick += () =>
                {
                    onPress(identifier);
                };
        }

        private void Start()
        {
            screen = GetComponent<Screen>();
        }
    }
}
