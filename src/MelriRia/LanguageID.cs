using System;

namespace MelriRia
{
	/// <summary>
	/// Turns a text id into the published string that side experiences use in their texts and odds
	/// keys.
	/// </summary>
	public class LanguageID
	{
		public static string getPublishedKey(string key) { throw new NotImplementedException(); }
	}
}
