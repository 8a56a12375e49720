using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Pauses the game for named reasons (the exit dialog, the Facebook UI); a reason is lifted by
	/// UnPause with the same name. Game time stands still while any reason remains.
	/// </summary>
	public class PauseManager
	{
		private static PauseManager _instance;

		private readonly List<string> reasons = new List<string>();

		public void Pause(string reason)
		{
			if (!reasons.Contains(reason))
			{
				reasons.Add(reason);
			}
			Time.timeScale = 0f;
		}

		public void UnPause(string reason)
		{
			reasons.Remove(reason);
			if (reasons.Count == 0)
			{
				Time.timeScale = 1f;
			}
		}

		public static PauseManager sharedManager()
		{
			if (_instance == null)
			{
				_instance = new PauseManager();
			}
			return _instance;
		}
	}
}
