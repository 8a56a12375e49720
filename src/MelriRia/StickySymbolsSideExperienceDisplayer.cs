/*
 * Unity component that shows sticky symbol wins. Create attaches it and stores the machine
 * settings. On Start it loads the machine's sticky symbol prefab, parents it under this object,
 * and configures the animator found on it. DisplaySideExperience accepts only sticky symbols wins
 * and passes their symbol data to that animator. Each hook not needed by this experience is empty
 * or returns false.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class StickySymbolsSideExperienceDisplayer : MonoBehaviour, ISideExperienceDisplayer
	{
		private MachineSettings machineSettings;
		private IStickySymbolAnimator stickySymbolAnimator;
		private GameObject stickySymbolsPrefabHolder;
		private GameObject experienceHolder;
		private bool isQuickSpinDisabled;
		private bool isStopSpinDisabled;
		private Action<GameObject, Action<Screen>> _addScreenToScreenLaunchingQueue;

		public bool shouldDisableQuickSpin
		{
		    get { return isQuickSpinDisabled; }
		    set { isQuickSpinDisabled = value; }
		}

    	public bool shouldDisableStopSpin
    	{
		    get { return isStopSpinDisabled; }
		    set { isStopSpinDisabled = value; }
		}

		public void onBetUpPressed() { }

		public void onBetDownPressed() { }

		public void onMaxBetPressed() { }

        public void SetOnFreeSpinsUpdate(Action onFreeSpinsUpdate) { }

		public Action<GameObject, Action<Screen>> addScreenToScreenLaunchingQueue {
			get {
				return _addScreenToScreenLaunchingQueue;
			}
			set {
				_addScreenToScreenLaunchingQueue = value;
			}
		}

    	public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult) { }

    	public void SetOnDisplayWinGain(Action<long> onWinGain) { }
		
		public void OnMachineExit() { }

		public bool shouldPromptProgressLossOnExit() { return false; }

		/// <summary>
		/// Settings are stored right after AddComponent. Start runs on a later frame, so
		/// SetupStickySymbolsExperience already has the settings it needs.
		/// </summary>
		public static ISideExperienceDisplayer Create(GameObject parent, MachineSettings machineSettings)
		{
			StickySymbolsSideExperienceDisplayer stickySymbolsSideExperienceDisplayer = parent.AddComponent<StickySymbolsSideExperienceDisplayer>();
			stickySymbolsSideExperienceDisplayer.Construct(machineSettings);
			return stickySymbolsSideExperienceDisplayer;
		}

		private void Construct(MachineSettings machineSettings)
		{
			this.machineSettings = machineSettings;
		}

		void Start()
		{
			SetupStickySymbolsExperience();
		}

		private void SetupStickySymbolsExperience()
		{
			// Loads the prefab by this fixed name under the machine's tag, so each machine can
			// supply its own version.
			GameObject stickySymbolsPrefab = ResourceManager.sharedManager.LoadPrefab("stickySymbolsCounter", machineSettings.MACHINE_TAG);
			stickySymbolsPrefabHolder = (GameObject)Instantiate(stickySymbolsPrefab);
			stickySymbolsPrefabHolder.transform.parent = this.gameObject.transform;
			// The animator is looked up as an interface component on the new instance. The prefab
			// must carry a component that implements it.
			stickySymbolAnimator = (IStickySymbolAnimator)stickySymbolsPrefabHolder.GetComponent(typeof (IStickySymbolAnimator));
			stickySymbolAnimator.SetMachineSettings(machineSettings);
		}

	    public bool hasSideExperienceToDisplay(IWin win)
	    {
	        if (win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE)
            {
                ISideExperienceWin sideExperienceWin = (ISideExperienceWin)win;
				// Only the sticky symbols side win type counts. Every other win returns false.
				if (sideExperienceWin.getSideWinType() == SIDE_WIN_TYPE.STICKY_SYMBOLS_WIN)
	            {
	                return true;
	            }
	        }
	        return false;
	    }

        public void DisplaySideExperience(IWin win, bool isStopSpinPressed, Action<long> onWinEnd)
		{
			if (win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE)
			{
                ISideExperienceWin sideExperienceWin = (ISideExperienceWin) win;
				if (sideExperienceWin.getSideWinType() == SIDE_WIN_TYPE.STICKY_SYMBOLS_WIN)
				{
					StickySymbolsSideExperienceWin stickySymbolsSideExperienceWin = (StickySymbolsSideExperienceWin)win;
					List<StickySymbolsSideExperienceSymbolData> symbolsData = stickySymbolsSideExperienceWin.getSymbolsSideExperienceData();
                    // The grid is sized before the animation runs, because the animator writes
                    // symbols into it by column and row.
                    stickySymbolAnimator.setReelSystemForAnimation(((StickySymbolsSideExperienceWin) sideExperienceWin).reelSystem);
                    // The callback passes the win's total amount to onWinEnd once the animation,
                    // or the respin hand-off, finishes.
                    Action onAnimationCompletion = (() => onWinEnd(stickySymbolsSideExperienceWin.getWinAmount()));
					stickySymbolAnimator.RunStickySymbolsAnimation(symbolsData, onAnimationCompletion);
				}
			}
			else
			{
				LogManager.sharedManager.LogError(TextTableSharedUtils.TEXT_ERROR_WIN_NOT_A_SIDE_EXPERIENCE_WIN);
			}
		}


        public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult) { }
        public void DisplaySideExperienceOnSpinEnd() { }
        public void DisplayInitialState(ResultSet spinResult) { }
    }
}
