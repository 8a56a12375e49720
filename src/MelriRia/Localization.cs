namespace MelriRia
{
	/// <summary>
	/// Looks up the text of a localisation key in the loaded language.
	/// </summary>
	public static class Localization
	{
		public static string GetValue(string key)
		{
			return LocalizationManager.sharedManager.GetTextValue(key);
		}
	}
}
