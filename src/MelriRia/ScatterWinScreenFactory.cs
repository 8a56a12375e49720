/*
 * Builds the scatter-win screen named in the machine settings, runs its Construct, parents it
 * under parent and returns its IScatterWinScreen.
 */
using UnityEngine;

namespace MelriRia
{
	public class ScatterWinScreenFactory
	{
		public static IScatterWinScreen Create(MachineSettings machineSettings, IWin win,GameObject parent, System.Action onComplete)
	    {
	        string Tag = machineSettings.MACHINE_TAG;
	        string Tag1 = machineSettings.data.scatterConfiguration.scatterScreenName;

	        GameObject screen = null;
			
			if (machineSettings.data.useScenesInsteadOfScreens)
				screen = GameObject.Find(Tag1);

            IScatterWinScreen iScreen = null;

			// In scene mode the screen must already exist under that name, since a failed lookup
			// leaves screen null. Otherwise the prefab is loaded under the machine tag, and an
			// empty name returns null.
			if (machineSettings.data.useScenesInsteadOfScreens)
			{
                iScreen =  screen.GetComponent<IScatterWinScreen>();
                iScreen.Construct(machineSettings,win, onComplete);
				screen.transform.parent = parent.transform;
			}
                
	        if (!string.IsNullOrEmpty(Tag1) && !machineSettings.data.useScenesInsteadOfScreens)
	        {
	            // Loads the prefab using resource manager
	            GameObject resource = ResourceManager.sharedManager.LoadPrefab(Tag1, Tag);
                screen = Object.Instantiate (resource) as GameObject;
                iScreen = screen.GetComponent<IScatterWinScreen>();
                iScreen.Construct(machineSettings,win, onComplete);
                screen.transform.parent = parent.transform;
	        }
            return iScreen;
	    }
	}
}
