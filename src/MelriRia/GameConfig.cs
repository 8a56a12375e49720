using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The game's settings. They ship as the text asset "GameConfig" (src/Resources/GameConfig.json)
	/// and are read once, the first time anything asks for them.
	/// </summary>
	public class GameConfig
	{
		public const string RESOURCE_NAME = "GameConfig";

		private static GameConfigData _data;

		public static GameConfigData data
		{
			get
			{
				if (_data == null)
				{
					TextAsset asset = Resources.Load<TextAsset>(RESOURCE_NAME);
					_data = JsonUtility.FromJson<GameConfigData>(asset.text);
				}
				return _data;
			}
		}

		/// <summary>
		/// No advertising service is linked, so there is no advertising id.
		/// </summary>
		public static string getAdvertisingIdentifier()
		{
			return string.Empty;
		}

		public static string getVendorIdentifier()
		{
			return SystemInfo.deviceUniqueIdentifier;
		}
	}
}
