using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MelriRia;

public static class Tools
{
	public const string PNG = "PNG";
	public const string STORE_2_SFX_NAME = "STORE_2_SFX_NAME";

	public static void ShootCoinsAt(Vector3 position, Vector3 position2, float value, int number, MonoBehaviour monoBehaviour) { throw new NotImplementedException(); }
	public static void ShootPremiumCoinsAt(Vector3 position, Vector3 position2, float value, int number, MonoBehaviour monoBehaviour) { throw new NotImplementedException(); }
	public static string convetToThreeDigitWithEnding(long amount) { throw new NotImplementedException(); }
	public static void disableButton(tk2dUIItem tk2dUIItem, string text) { throw new NotImplementedException(); }
	public static void disableButton(tk2dUIItem tk2dUIItem) { throw new NotImplementedException(); }
	public static void enableButton(tk2dUIItem tk2dUIItem, string text) { throw new NotImplementedException(); }
	public static string getNumericFormatString(long amount) { throw new NotImplementedException(); }
	public static string getNumericFormatString(float value) { throw new NotImplementedException(); }
	public static string getPlatformName() { throw new NotImplementedException(); }
}
