using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Makes the win screen of a big-win tier for a machine (its WinScreensDefinitions).
	/// </summary>
	public class BigWinScreenFactory
	{
		/// <summary>
		/// In scene mode the screen is the loaded scene's object named after the tier's main prefab,
		/// otherwise that prefab is instantiated. The tier's sound prefab plays under the screen, and
		/// the screen is placed under parent.
		/// </summary>
		public static IBigWinScreen Create(MachineSettings machineSettings, BIG_WIN_TYPE bigWinType, long winAmount, GameObject parent)
		{
			string tag = machineSettings.MACHINE_TAG;
			WinScreensDefinitions definitions = machineSettings.WIN_SCREENS_DEFINITIONS;
			WinScreenPrefabNames prefabNames = definitions.bigWinScreen;
			if (bigWinType == BIG_WIN_TYPE.MEGA_WIN)
				prefabNames = definitions.megaWinScreen;
			else if (bigWinType == BIG_WIN_TYPE.ULTRA_WIN)
				prefabNames = definitions.ultraWinScreen;

			GameObject screen;
			if (machineSettings.data.useScenesInsteadOfScreens)
				screen = GameObject.Find(prefabNames.mainPrefab);
			else
				screen = Object.Instantiate(ResourceManager.sharedManager.LoadPrefab(prefabNames.mainPrefab, tag));
			screen.transform.parent = parent.transform;

			GameObject sounds = Object.Instantiate(ResourceManager.sharedManager.LoadPrefab(prefabNames.soundPrefab, tag));
			sounds.transform.parent = screen.transform;

			IBigWinScreen bigWinScreen = (IBigWinScreen)screen.GetComponent(typeof(IBigWinScreen));
			bigWinScreen.Construct(bigWinType, winAmount);
			return bigWinScreen;
		}
	}
}
