using System;

namespace MelriRia
{
	/// <summary>
	/// Pauses the game for named reasons (the exit dialog, the Facebook UI); a reason is lifted by
	/// UnPause with the same name.
	/// </summary>
	public class PauseManager
	{
		private static PauseManager _instance;

		public void Pause(string reason) { throw new NotImplementedException(); }
		public void UnPause(string reason) { throw new NotImplementedException(); }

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
