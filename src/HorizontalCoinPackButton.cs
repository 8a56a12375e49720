/*
 * Shows one coin pack in the horizontal offers store. Awake caches a text component from each of
 * four linked objects, setDisplay fills them with coin, free, total and price text, and the store
 * reads back the pack tag and the position for its selection bar.
 */
using UnityEngine;

public class HorizontalCoinPackButton : MonoBehaviour
{
	public GameObject coinAmountTextObj;

	private ITextComponent coinAmountTextComponent;

	public GameObject freeCoinsTextObj;

	private ITextComponent freeCoinsTextComponent;

	public GameObject totalCoinsTextObj;

	private ITextComponent totalCoinsTextComponent;

	public GameObject priceTextObj;

	private ITextComponent priceTextComponent;

	public SpriteRenderer displayOption;
	
	private string m_coinPackID;

	public string coinPackID
	{
		get { return m_coinPackID; }
		private set { m_coinPackID = value; }
	}

	/// <summary>
	/// Caches the components once, and setDisplay writes through them later without checking for
	/// null.
	/// </summary>
	void Awake()
	{
		coinAmountTextComponent = getTextComponent(coinAmountTextObj);
		freeCoinsTextComponent	= getTextComponent(freeCoinsTextObj);
		totalCoinsTextComponent	= getTextComponent(totalCoinsTextObj);
		priceTextComponent		= getTextComponent(priceTextObj);
	}

	public void setCoinPackID(string coinPackID)
	{
		this.coinPackID = coinPackID;
	}

	public void setDisplayOptionSprite(Sprite displayOptionSprite)
	{
		if (displayOption != null)
		{
			displayOption.sprite = displayOptionSprite;
		}
	}

	public Vector3 getPositionForSelectionBar()
	{
		// Returns the button position moved one unit lower on z, so (10, 5, 0) becomes (10, 5, -1)
		// and the selector sits at a different depth than the button.
		return gameObject.transform.position + new Vector3(0, 0, -1);
	}

	/// <summary>
	/// Coin and free amounts that are exactly "0" show as blank, while total and price text are
	/// shown as passed.
	/// </summary>
	public void setDisplay(string coinAmountText, string freeCoinsText, string totalCoinsText, string priceText)
	{
		coinAmountTextComponent.text	= returnEmptyIfZero(coinAmountText);
		freeCoinsTextComponent.text		= returnEmptyIfZero(freeCoinsText);
		totalCoinsTextComponent.text	= totalCoinsText;
		priceTextComponent.text			= priceText;
	}

	private static ITextComponent getTextComponent(GameObject gameObject)
	{
		return gameObject.GetComponent(typeof(ITextComponent)) as ITextComponent;
	}

	/// <summary>
	/// Only the exact string "0" is blanked, so "00" or "0.0" pass through unchanged.
	/// </summary>
	private string returnEmptyIfZero(string str)
	{
		if ("0" == str)
		{
			str = string.Empty;
		}
		return str;
	}
}
