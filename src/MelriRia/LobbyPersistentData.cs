using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// What the lobby keeps for the whole session: the stages it has opened to the player.
	/// </summary>
	public class LobbyPersistentData
	{
		private static LobbyPersistentData _instance;

		private readonly HashSet<string> openStages = new HashSet<string>();

		public static LobbyPersistentData instance
		{
			get { return _instance ?? (_instance = new LobbyPersistentData()); }
		}

		public bool IsStageOpen(string stageName)
		{
			return openStages.Contains(stageName);
		}

		public void SetStageUnlocked(string stageName)
		{
			openStages.Add(stageName);
		}
	}
}
