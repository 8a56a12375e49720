using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class LobbyStageSettings : MonoBehaviour
	{
		public bool hasBonusCollectIndication;
		public bool hasDailyBonus;
		public bool hasRace;
		public bool hasSpecialLobbySettingsScreen;
		public bool hasWhatsNewScreen;
		public bool loadsBannersFromServer;
		public string lobbyTag;
	}
}
