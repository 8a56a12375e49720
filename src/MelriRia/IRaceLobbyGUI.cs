using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The race part of a lobby GUI (PandaSlotsLobbyGUI): the race leaderboard and the messages shown
	/// when the race is not active or has no connection.
	/// </summary>
	public interface IRaceLobbyGUI
	{
		GameObject raceLeaderboard { get; set; }

		void showRaceNoConnection();
		void showRaceNotActive();
	}
}
