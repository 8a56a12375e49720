/*
 * Connects the multiplier-wild side experience to the machine's displayer interface and forwards
 * spin events to an animation controller loaded for each machine. Create attaches the component
 * and stores the settings, and Unity's Start then loads the controller prefab by the machine tag.
 * The settings must therefore be set before Start, and the spin calls need Start to have run. The
 * bet, free-spin, win-gain and exit hooks do nothing.
 */
using System;
using UnityEngine;

namespace MelriRia
{
	public class WildMultiplierSideExperienceDisplayer : MonoBehaviour, ISideExperienceDisplayer
	{
		private MachineSettings machineSettings;
		private IWildMultiplierSideExperienceAnimationController animationController;
		private GameObject animationParentObject;
		private GameObject wildMultiplierAnimation;
		private bool isShouldDisableQuickSpin;
		private bool isShouldDisableStopSpin;

		/// <summary>
		/// Stored through the addScreenToScreenLaunchingQueue property and never called by this
		/// component.
		/// </summary>
		private Action<GameObject, Action<Screen>> addScreenToQueue;

		public bool shouldDisableQuickSpin
		{
			get =>isShouldDisableQuickSpin;
			set => isShouldDisableQuickSpin = value;
		}
		public bool shouldDisableStopSpin
		{
			get => isShouldDisableStopSpin;
			set => isShouldDisableStopSpin = value;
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
		

		public Action<GameObject, Action<Screen>> addScreenToScreenLaunchingQueue
		{
			get => addScreenToQueue;
			set => addScreenToQueue = value;
		}
		public void SetOnFreeSpinsUpdate(Action onFreeSpinsUpdate)
		{
		}

		public void SetOnDisplayWinGain(Action<long> onWinGain)
		{
		}

		public void OnMachineExit()
		{
		}

		public bool shouldPromptProgressLossOnExit()
		{
			return false;
		}

		/// <summary>
		/// Construct runs right after AddComponent and before Unity calls Start on the new
		/// component, so machineSettings is already set when SetupMultiplierWild reads it.
		/// </summary>
		public static ISideExperienceDisplayer Create(GameObject parent, MachineSettings machineSettings)
		{
			WildMultiplierSideExperienceDisplayer displayer = parent.AddComponent<WildMultiplierSideExperienceDisplayer>();
			displayer.Construct(machineSettings);
			return displayer;
		}

		private void Construct(MachineSettings machineSettings)
		{
			this.machineSettings = machineSettings;
		}

		private void Start()
		{
			SetupMultiplierWild();
		}

		/// <summary>
		/// The instance is parented under this object, and its controller is found through the
		/// interface, so either controller variant on the prefab works.
		/// </summary>
		private void SetupMultiplierWild()
		{
			GameObject prefabTypePrefab =
				ResourceManager.sharedManager.LoadPrefab("WildMultiplierAnimationController", machineSettings.MACHINE_TAG);
			var animController = Instantiate(prefabTypePrefab);
			animController.transform.parent = gameObject.transform;

			this.animationController = animController.GetComponent<IWildMultiplierSideExperienceAnimationController>();
			this.animationController.SetMachineSettings(machineSettings);
		}

		public bool hasSideExperienceToDisplay(IWin win)
		{
			if (win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE)
			{
				ISideExperienceWin sideExperienceWin = (ISideExperienceWin) win;
				if (sideExperienceWin.getSideWinType() == SIDE_WIN_TYPE.MULTIPLIER_WILDS_WIN)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Only a side-experience win of the multiplier-wilds type plays; onWinEnd then receives
		/// that win's amount once the controller's animation completes.
		/// </summary>
		public void DisplaySideExperience(IWin win, bool isStopSpinPressed, Action<long> onWinEnd)
		{
			if (win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE)
			{
				ISideExperienceWin sideExperienceWin = (ISideExperienceWin)win;
				if (sideExperienceWin.getSideWinType() == SIDE_WIN_TYPE.MULTIPLIER_WILDS_WIN)
				{
					var wildMultiplierSideExperienceWin = (WildMultiplierSideExperienceWin)win;
					Action onCompletion = () =>
					{
						onWinEnd(wildMultiplierSideExperienceWin.getWinAmount());
					};
					animationController.OnSpinEndEvent(wildMultiplierSideExperienceWin, onCompletion);
				}
			}
			else
			{
				LogManager.sharedManager.LogError("WildMultiplierSideExperienceDisplayer.displayWildMultiplierAnimation() win type != WIN_TYPE.SIDE_EXPERIENCE");
			}
		}

		public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult)
		{
			animationController.OnSpinStartEvent();
		}

		/// <summary>
		/// A follow-up spin resets the overlays in the same way as a fresh spin start.
		/// </summary>
		public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult)
		{
			animationController.OnSpinStartEvent();
		}

		public void DisplaySideExperienceOnSpinEnd()
		{
			
		}

		public void DisplayInitialState(ResultSet spinResult)
		{

		}
		
	}
}
