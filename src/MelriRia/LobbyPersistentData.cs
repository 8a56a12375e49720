using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// What the lobby keeps for the whole session, on a scene object of its own: the stages it has
	/// opened to the player.
	/// </summary>
	public class LobbyPersistentData : MonoBehaviour
	{
		private static LobbyPersistentData _instance;

		private readonly HashSet<string> openStages = new HashSet<string>();

		public static LobbyPersistentData instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new GameObject("LobbyPersistentData").AddComponent<LobbyPersistentData>();
				}
				return _instance;
			}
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
