/*
 * Shows one pack in the one-click store. Awake caches the text components for the coin amount and
 * the price. The store then sets the pack tag, coin text, price, sale sprite and coin image
 * through the setters.
 */
using UnityEngine;

public class OneClickCoinPackButton : MonoBehaviour
{
	public GameObject totalCoinsAmountTextObj;
	public GameObject DollarsTextObject;
	public SpriteRenderer coinSprite;

	public SpriteRenderer saleDisplayIndicator;

	public DollarsFormatting dollarsFormatting;

	private string m_coinPackID;

	private ITextComponent totalCoinsTextComponent;
	private ITextComponent DollarsTextComponent;


	public string coinPackID
	{
		get { return m_coinPackID; }
		private set { m_coinPackID = value; }
	}

	public enum DollarsFormatting
	{
		DecimalPoint = 0,
		RaisedDecimals = 1
	}

	private void Awake()
	{
		totalCoinsTextComponent = getTextComponent(totalCoinsAmountTextObj);
		DollarsTextComponent = getTextComponent(DollarsTextObject);
	}

	public void setSaleDisplaySprite(Sprite sprite)
	{
		if(saleDisplayIndicator != null)
		{
			saleDisplayIndicator.sprite = sprite;
		}
	}

	public void setCoinPackID(string coinPackID)
	{
		this.coinPackID = coinPackID;
	}

	/// <summary>
	/// Text that is exactly "0" shows as blank.
	/// </summary>
	public void setDisplay(string totalCoinsAmountText)
	{
		totalCoinsTextComponent.text = returnEmptyIfZeroString(totalCoinsAmountText);	
	}

	/// <summary>
	/// Does nothing when the price object has no text component. DecimalPoint prints the value
	/// after "$". RaisedDecimals splits the value's text at '.' and raises the part after it, so
	/// 4.99 shows "$4" with "99" superscript, and 5 shows "$5" with an empty superscript.
	/// </summary>
	public void SetDollars(double dollars)
	{
		if (DollarsTextComponent != null)
		{
			if (dollarsFormatting == DollarsFormatting.DecimalPoint)
			{
				DollarsTextComponent.text = "$" + dollars;
			}
			else if (dollarsFormatting == DollarsFormatting.RaisedDecimals)
			{
				string[] dollarsString = dollars.ToString().Split('.');
				string dollarsNoDecimals = string.Empty;
				string decimals = string.Empty;
				if (0 < dollarsString.Length)
				{
					dollarsNoDecimals = dollarsString[0];
				}
				if (1 < dollarsString.Length)
				{
					decimals = dollarsString[1];
				}
				DollarsTextComponent.text = "$" + dollarsNoDecimals + "<sup>" + decimals + "</sup>";
			}
		}
	}

	/// <summary>
	/// A null texture leaves the current coin sprite unchanged.
	/// </summary>
	public void setImage(Texture2D coinTexture)
	{
		if (coinTexture != null)
		{
			coinSprite.sprite = Sprite.Create(coinTexture, new Rect(0f, 0f, coinTexture.width, coinTexture.height), new Vector2(0.5f, 0.5f));
		}
	}

	/// <summary>
	/// Looks the component up by its interface type, so an object without one yields null.
	/// </summary>
	private ITextComponent getTextComponent(GameObject gameObject)
	{
		return gameObject.GetComponent(typeof(ITextComponent)) as ITextComponent;
	}

	private string returnEmptyIfZeroString(string str)
	{
		if (str.Equals("0"))
		{
			return string.Empty;
		}
		return str;
	}
}
