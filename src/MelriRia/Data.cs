namespace MelriRia
{
	/// <summary>
	/// Shared game data: the localizer through which animation code gets texts by key.
	/// </summary>
	public static class Data
	{
		/// <summary>
		/// Gives the text of a key in the loaded language (LocalizationManager).
		/// </summary>
		public class Localizer
		{
			public string getText(string key)
			{
				return LocalizationManager.sharedManager.GetTextValue(key);
			}
		}

		public static Localizer localizer = new Localizer();
	}
}
