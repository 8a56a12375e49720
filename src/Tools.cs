using System.Collections;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Small helpers the game's screens share: number formats, button states, flying coins and the
/// platform's name.
/// </summary>
public static class Tools
{
	public const string PNG = ".png";
	public const string STORE_2_SFX_NAME = "store2";

	private const string COIN_NAME = "FlyingCoin";
	private const string PREMIUM_COIN_NAME = "FlyingPremiumCoin";

	/// <summary>
	/// A whole number with thousands separators, e.g. 1234567 gives "1,234,567".
	/// </summary>
	public static string getNumericFormatString(long number)
	{
		return number.ToString("#,0", CultureInfo.InvariantCulture);
	}

	public static string getNumericFormatString(float number)
	{
		return number.ToString("#,0.##", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// At most three digits with a K, M or B ending, e.g. 1500 gives "1.5K" and 250000 "250K".
	/// </summary>
	public static string convetToThreeDigitWithEnding(long number)
	{
		string[] endings = { "", "K", "M", "B" };
		double value = number;
		int ending = 0;
		while (System.Math.Abs(value) >= 1000 && ending < endings.Length - 1)
		{
			value /= 1000;
			ending++;
		}
		string format = System.Math.Abs(value) >= 100 ? "0" : System.Math.Abs(value) >= 10 ? "0.#" : "0.##";
		return value.ToString(format, CultureInfo.InvariantCulture) + endings[ending];
	}

	/// <summary>
	/// A button the view lacks (null) is left alone.
	/// </summary>
	public static void enableButton(tk2dUIItem button, string spriteName)
	{
		if (button == null)
		{
			return;
		}
		button.enabled = true;
		setSprite(button, spriteName);
	}

	public static void disableButton(tk2dUIItem button, string spriteName)
	{
		if (button == null)
		{
			return;
		}
		disableButton(button);
		setSprite(button, spriteName);
	}

	public static void disableButton(tk2dUIItem button)
	{
		button.enabled = false;
	}

	private static void setSprite(tk2dUIItem button, string spriteName)
	{
		tk2dBaseSprite sprite = button.GetComponentInChildren<tk2dBaseSprite>();
		if (sprite != null)
		{
			sprite.SetSprite(spriteName);
		}
	}

	/// <summary>
	/// Flies the coins one after another from one point to the other, all of them within the
	/// duration.
	/// </summary>
	public static void ShootCoinsAt(Vector3 from, Vector3 to, float duration, int coins, MonoBehaviour host)
	{
		host.StartCoroutine(shoot(COIN_NAME, from, to, duration, coins));
	}

	public static void ShootPremiumCoinsAt(Vector3 from, Vector3 to, float duration, int coins, MonoBehaviour host)
	{
		host.StartCoroutine(shoot(PREMIUM_COIN_NAME, from, to, duration, coins));
	}

	private static IEnumerator shoot(string coinName, Vector3 from, Vector3 to, float duration, int coins)
	{
		float flight = duration / 2f;
		float interval = coins > 1 ? (duration - flight) / (coins - 1) : 0f;
		for (int i = 0; i < coins; i++)
		{
			GameObject coin = new GameObject(coinName);
			coin.transform.position = from;
			coin.transform.positionTo(flight, to).setOnCompleteHandler(tween => Object.Destroy(coin));
			yield return new WaitForSeconds(interval);
		}
	}

	public static string getPlatformName()
	{
		switch (Application.platform)
		{
			case RuntimePlatform.Android:
				return "android";
			case RuntimePlatform.IPhonePlayer:
				return "ios";
			default:
				return Application.platform.ToString().ToLowerInvariant();
		}
	}
}
