/*
 * Shows a sale promotion over a supplied background image, with buy and close buttons. Each choice
 * is reported through onSalePromoBuy or onSalePromoClosed, and both delegates must be assigned.
 * loadImage sets the background and keeps the texture so that closing can destroy it; for the two
 * listed app IDs it also scales the image to cover the screen. Start pins the close button near
 * the top-right corner.
 */
using UnityEngine;

namespace MelriRia
{
[RequireComponent(typeof(Screen))]
public class SalePromoScreen : MonoBehaviour {
	
	public delegate void OnSalePromoBuy(SalePromoScreen salePromoScreen);
	public delegate void OnSalePromoClosed();
	
	public OnSalePromoBuy onSalePromoBuy;
	public OnSalePromoClosed onSalePromoClosed;
	
	public tk2dUIItem closeButton;
	public tk2dUIItem buyButton;
		
	private Screen screen;
	
	private System.Action closeAction;

	public GameObject backgroundSprite;

    private Texture2D image;

	private void Start () 
	{

		screen = GetComponent<Screen>();
		
		buyButton.OnClickUIItem += onBuy;

		closeButton.OnClick += onClose;
		
		// The button moves in screen space at its own depth, first x to width / 1.05 and then y to
		// height / 1.09; on 1920x1080 that is about (1828.6, 990.8).
		Vector3 ex = Camera.main.WorldToScreenPoint( closeButton.transform.position );
		Vector3 tx = new Vector3(UnityEngine.Screen.width / 1.05f,ex.y,ex.z);
		closeButton.transform.position = Camera.main.ScreenToWorldPoint(tx);

		Vector3 ey = Camera.main.WorldToScreenPoint( closeButton.transform.position );
		Vector3 ty = new Vector3(ey.x, UnityEngine.Screen.height / 1.09f, ey.z);
		closeButton.transform.position = Camera.main.ScreenToWorldPoint(ty);


	}

	private void OnDestroy()
	{
		onSalePromoClosed = null;
		onSalePromoBuy = null;
		
		backgroundSprite = null;
		closeButton = null;
		buyButton = null;
	}	
	
	private void onBuy(tk2dUIItem sender)
	{
		// Buttons lock only when the store can be shown, but the buy delegate is called in both
		// cases.
		if(CoinStoreManager.instance.canStoreBeDsiplayed)
		{
			closeButton.enabled = false;
			buyButton.enabled = false;
		}
		
		onSalePromoBuy(this);
    }

	public void onClose()
	{
		closeButton.enabled = false;
		buyButton.enabled = false;
		
		screen.Close(() => {
            // This is a hack to fix black textures appearing in game. This happens after a purchase is made
            // and then we navigate back to the game screen. Not sure of the root cause, but by destroying 
            // the actual image, we can get rid of the black texture
            Destroy(this.image);
		});
		
		// This fires at once, while a sliding close may still be animating.
		onSalePromoClosed();
	}
	
	public void loadImage (Texture2D texture)
	{
        image = texture;
		SpriteRenderer spriteRenderer  = backgroundSprite.GetComponent<SpriteRenderer>();
		spriteRenderer.sprite = Sprite.Create(texture, new Rect(0,0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		
		if (GameConfig.data.APP_ID == "com.example.slots.appone" || GameConfig.data.APP_ID == "1000000000.example.slots.apptwo")
		{
            ResizeSpriteToFillScreen (backgroundSprite, Camera.main, 1, 1);
        }
    }

	
	private void ResizeSpriteToFillScreen (GameObject theSprite, Camera theCamera, int fitToScreenWidth, int fitToScreenHeight){
		
		ResizeSpriteToFitScreen (theSprite, theCamera, fitToScreenWidth, fitToScreenHeight);
		
		// Each axis is first fitted, then both take the larger factor so the sprite covers the
		// screen without stretching; factors 1.2 and 0.9 both become 1.2. Assigning a Vector2 sets
		// z scale to 0.
		float spriteWidth  = Mathf.Max(theSprite.transform.localScale.x, theSprite.transform.localScale.y);
		theSprite.transform.localScale = new Vector2(spriteWidth, spriteWidth);
	}

	private void ResizeSpriteToFitScreen (GameObject theSprite, Camera theCamera, int fitToScreenWidth, int fitToScreenHeight){
		
		SpriteRenderer spriteRenderer = theSprite.GetComponent<SpriteRenderer>();
		
		theSprite.transform.localScale = new Vector3(1f, 1f, 1f);
		
		float width = spriteRenderer.sprite.bounds.size.x;
		float height = spriteRenderer.sprite.bounds.size.y;
		
		tk2dCamera camera = GameObject.FindGameObjectWithTag("tk2dCamera").GetComponent<tk2dCamera>();
		
		float worldScreenHeight = 1.204f;
		// A GameObject tagged tk2dCamera must exist. Height is twice the orthographic size divided
		// by 1.204 and the pixels per meter, and width follows the screen aspect; size 5, 1 pixel
		// per meter and 1920x1080 give about 8.31 and 14.77. A fit value of 0 leaves that axis at
		// 1.
		float worldScreenUnit = (float)(theCamera.orthographicSize*2.0) / worldScreenHeight / camera.CameraSettings.orthographicPixelsPerMeter;
		float worldScreenWidth = worldScreenUnit / UnityEngine.Screen.height * UnityEngine.Screen.width;
		
		if (fitToScreenWidth != 0)
		{
            theSprite.transform.localScale = new Vector2(worldScreenWidth / width / fitToScreenWidth, theSprite.transform.localScale.y);
		}	
		
		if (fitToScreenHeight != 0)
		{
            theSprite.transform.localScale = new Vector2(theSprite.transform.localScale.x, worldScreenUnit / height / fitToScreenHeight);
		}	
	}
}
}
