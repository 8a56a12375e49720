namespace MelriRia
{
	/// <summary>
	/// Holds the game's settings data, read from the shipped settings (text asset "SettingsData");
	/// the e-mail promotion validates addresses with its emailRxPattern (a regular expression).
	/// </summary>
	public class SettingsController
	{
		/// <summary>
		/// The settings values. The census could not name this type; only emailRxPattern is read.
		/// </summary>
		[System.Serializable]
		public class T_data
		{
			public string emailRxPattern;
		}

		private static SettingsController _instance;

		private const string SETTINGS_RESOURCE = "SettingsData";

		public T_data data = new T_data();

		public static SettingsController sharedInstance()
		{
			if (_instance == null)
			{
				_instance = new SettingsController();
				_instance.data = UnityEngine.JsonUtility.FromJson<T_data>(UnityEngine.Resources.Load<UnityEngine.TextAsset>(SETTINGS_RESOURCE).text);
			}
			return _instance;
		}
	}
}
