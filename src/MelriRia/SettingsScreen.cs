using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Opens the settings screen of a machine or lobby: it loads the settings prefab under the
	/// given resource tag and returns whichever ISettingsScreen component the prefab carries.
	/// </summary>
	public class SettingsScreen : MonoBehaviour
	{
		public static ISettingsScreen Create(string resourceRequestTag, string device_id, GameObject parent, IPlayer player, bool hasWhatsNewButton)
		{
			return Create("SettingsScreen", resourceRequestTag, device_id, parent, player, hasWhatsNewButton);
		}

		public static ISettingsScreen CreateLobbySettings(string resourceRequestTag, string device_id, GameObject parent, IPlayer player, bool hasWhatsNewButton)
		{
			return Create("SettingsScreenLobby", resourceRequestTag, device_id, parent, player, hasWhatsNewButton);
		}

		private static ISettingsScreen Create(string prefabName, string resourceRequestTag, string device_id, GameObject parent, IPlayer player, bool hasWhatsNewButton)
		{
			GameObject prefab = ResourceManager.sharedManager.LoadPrefab(prefabName, resourceRequestTag);
			GameObject settingsInstance = (GameObject)GameObject.Instantiate(prefab);
			ISettingsScreen settingsScreen = (ISettingsScreen)settingsInstance.GetComponent(typeof(ISettingsScreen));
			settingsScreen.Construct(resourceRequestTag, device_id, player, hasWhatsNewButton);
			settingsInstance.transform.parent = parent.transform;
			return settingsScreen;
		}
	}
}
