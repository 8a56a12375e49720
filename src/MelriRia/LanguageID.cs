using SmartLocalization;

namespace MelriRia
{
	/// <summary>
	/// Turns a text id into the published string that side experiences use in their texts and odds
	/// keys: the text of that id in the current language.
	/// </summary>
	public class LanguageID
	{
		public static string getPublishedKey(string key)
		{
			return LanguageManager.Instance.GetTextValue(key);
		}
	}
}
