using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public interface IRaceLobbyGUI
	{
		GameObject raceLeaderboard { get; set; }

		void showRaceNoConnection();
		void showRaceNotActive();
	}
}
