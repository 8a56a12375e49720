namespace MelriRia
{
	/// <summary>
	/// Holds the game's settings data; the e-mail promotion validates addresses with its
	/// emailRxPattern (a regular expression).
	/// </summary>
	public class SettingsController
	{
		/// <summary>
		/// The settings values. The census could not name this type; only emailRxPattern is read.
		/// </summary>
		public class T_data
		{
			public string emailRxPattern;
		}

		private static SettingsController _instance;

		public T_data data = new T_data();

		public static SettingsController sharedInstance()
		{
			if (_instance == null)
			{
				_instance = new SettingsController();
			}
			return _instance;
		}
	}
}
