using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Makes the win screen of a big-win tier for a machine (its WinScreensDefinitions).
	/// </summary>
	public class BigWinScreenFactory
	{
		public static IBigWinScreen Create(MachineSettings machineSettings, BIG_WIN_TYPE bigWinType, long winAmount, GameObject parent) { throw new NotImplementedException(); }
	}
}
