/*
 * Forwards messages to Unity's Debug console at info, warning and error level; instance and
 * sharedManager both return the same single object, created when the type is first used.
 */
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The game's log, written to the engine's console.
	/// </summary>
	public class LogManager
	{
		private static readonly LogManager _instance = new LogManager();

		public static LogManager instance
		{
			get { return _instance; }
		}

		public static LogManager sharedManager
		{
			get { return _instance; }
		}

		public void Log(object message)
		{
			Debug.Log(message);
		}

		public void LogWarnning(string message)
		{
			Debug.LogWarning(message);
		}

		public void LogError(string message)
		{
			Debug.LogError(message);
		}
	}
}
