using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// A lobby's settings, set in its view: its tag (also the stage's name and the request tag of its
	/// resources) and the lobby features it offers.
	/// </summary>
	public class LobbyStageSettings : MonoBehaviour
	{
		public string lobbyTag;
		public bool loadsBannersFromServer;
		public bool hasDailyBonus;
		public bool hasWhatsNewScreen;
		public bool hasBonusCollectIndication;
		public bool hasSpecialLobbySettingsScreen;
		public bool hasRace;
	}
}
