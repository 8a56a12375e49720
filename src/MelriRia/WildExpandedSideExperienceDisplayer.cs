/*
 * Shows the expanded-wilds side experience through one animation controller. Create attaches the
 * displayer to a parent and binds it to a controller, reusing one already in the scene or else
 * instantiating the machine's prefab under that parent. hasSideExperienceToDisplay accepts only
 * expanded-wilds side wins, and DisplaySideExperience passes that win's symbols to the controller.
 * The other hooks are empty, and shouldPromptProgressLossOnExit returns false.
 */
using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Shows the expanded-wilds experience for a machine (Machine): before the lines it runs the
	/// machine's expanded-wilds animation controller over the reels that turn fully wild. The
	/// controller is the one in the scene, or else the machine's "WildExpandedAnimationController"
	/// view.
	/// </summary>
	public class WildExpandedSideExperienceDisplayer : MonoBehaviour, ISideExperienceDisplayer
	{
		public const string ANIMATION_CONTROLLER_PREFAB = "WildExpandedAnimationController";

		private WildExpandedAnimationControllerBase animationController;

		public bool shouldDisableQuickSpin { get; set; }
		public bool shouldDisableStopSpin { get; set; }
		public Action<GameObject, Action<Screen>> addScreenToScreenLaunchingQueue { get; set; }

		public static ISideExperienceDisplayer Create(GameObject parent, MachineSettings machineSettings)
		{
			WildExpandedSideExperienceDisplayer displayer = parent.AddComponent<WildExpandedSideExperienceDisplayer>();
			// Any controller already loaded in the scene is reused, so machines can share one.
			WildExpandedAnimationControllerBase controller = UnityEngine.Object.FindObjectOfType(typeof(WildExpandedAnimationControllerBase)) as WildExpandedAnimationControllerBase;
			if (controller == null)
			{
				GameObject prefab = ResourceManager.sharedManager.LoadPrefab(ANIMATION_CONTROLLER_PREFAB, machineSettings.MACHINE_TAG);
				GameObject controllerObject = UnityEngine.Object.Instantiate(prefab);
				controllerObject.transform.parent = parent.transform;
				controller = controllerObject.GetComponent<WildExpandedAnimationControllerBase>();
			}
			// Runs on a found controller too, so that controller takes this machine's settings.
			controller.SetMachineSettings(machineSettings);
			displayer.animationController = controller;
			return displayer;
		}

		public bool hasSideExperienceToDisplay(IWin win)
		{
			// The win type is checked first, so the cast is applied only to side-experience wins.
			return win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE && ((ISideExperienceWin)win).getSideWinType() == SIDE_WIN_TYPE.EXPANDED_WILDS_WIN;
		}

		public void DisplaySideExperience(IWin win, bool isStopSpinPressed, Action<long> onWinEnd)
		{
			// Precondition: hasSideExperienceToDisplay returned true, or this cast throws.
			WildExpandedSideExperienceWin expandedWin = (WildExpandedSideExperienceWin)win;
			// onWinEnd runs only when the controller calls its completion action, and the amount
			// passed is always 0 for this win.
			animationController.RunExpandedWildsAnimation(expandedWin.getSymbolsData(), () => onWinEnd(expandedWin.getWinAmount()));
		}

		public void SetOnFreeSpinsUpdate(Action onFreeSpinsUpdate)
		{
		}

		public void SetOnDisplayWinGain(Action<long> onWinGain)
		{
		}

		public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult)
		{
		}

		public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult)
		{
		}

		public void DisplaySideExperienceOnSpinEnd()
		{
		}

		public void DisplayInitialState(ResultSet spinResult)
		{
		}

		public bool shouldPromptProgressLossOnExit()
		{
			return false;
		}

		public void OnMachineExit()
		{
		}

		public void onBetUpPressed()
		{
		}

		public void onBetDownPressed()
		{
		}

		public void onMaxBetPressed()
		{
		}
	}
}
