/*
 * Displays the consecutive wins side experience together with a wild path displayer. The
 * constructor creates that displayer and instantiates the progress bar prefab under the parent. It
 * then initialises the bar with the configured target. DisplaySideExperience always forwards the
 * win to the wild path displayer first. For CONSECUTIVE_WINS_WIN it clones symbols and then
 * advances, resets or builds up according to the streak and the free spins state.
 * hasSideExperienceToDisplay is true if either part handles the win.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace MelriRia
{
	public class ConsecutiveWinsDisplayer : ISideExperienceDisplayer
	{
		string machineTag = string.Empty;
		ConsecutiveWinsAnimationController _consecutiveWinsAnimationController;
		WildPathSideExperienceDisplayer _wildPathSideExperienceDisplayer;

		public ConsecutiveWinsDisplayer(MachineSettings machineSettings, GameObject parent)
		{
			// The machine tag is used both for the prefab load here and by the animation
			// controller.
			machineTag = machineSettings.MACHINE_TAG;

			int target = machineSettings.data.sideExperiencesConfiguration.consecutiveWinsSideExperienceConfiguration.target;
			// The cast expects Create to return a WildPathSideExperienceDisplayer.
			_wildPathSideExperienceDisplayer = (WildPathSideExperienceDisplayer)WildPathSideExperienceDisplayer.Create (parent, machineSettings);
			GameObject prefab = ResourceManager.sharedManager.LoadPrefab("consecutiveWinsProgressiveBar", machineTag);
			GameObject progressiveBarObj = Object.Instantiate(prefab) as GameObject;
			// Parenting keeps the progress bar under the given object.
			progressiveBarObj.transform.parent = parent.transform;
			_consecutiveWinsAnimationController = progressiveBarObj.GetComponent<ConsecutiveWinsAnimationController>();
			_consecutiveWinsAnimationController.init(target, machineTag);
		}

		public void SetOnDisplayWinGain(Action<long> onWinGain)
		{
		}

		public void SetOnFreeSpinsUpdate(Action onFreeSpinsUpdate)
		{
		}

		public void DisplaySideExperience(IWin win, bool isStopSpinPressed, Action<long> onWinEnd)
		{
			// Every win goes to the wild path displayer before the type is checked here.
			_wildPathSideExperienceDisplayer.DisplaySideExperience(win, isStopSpinPressed, onWinEnd);
			if (win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE)
			{
				ISideExperienceWin sideExperienceWin = (ISideExperienceWin)win;
				if (sideExperienceWin.getSideWinType() == SIDE_WIN_TYPE.CONSECUTIVE_WINS_WIN)
				{
					ConsecutiveWinsWin consecutiveWinsWin = (ConsecutiveWinsWin)win;
					int winningStreak = consecutiveWinsWin.WinningStreak;
					// Clones are placed for every consecutive wins win, whatever the streak.
					_consecutiveWinsAnimationController.cloneSymbols (consecutiveWinsWin.SymbolsSideExperienceData);
					// Unlike coin rain, the full win amount is reported when this callback runs.
					Action onWinEndCallback = () => {
						onWinEnd(consecutiveWinsWin.getWinAmount());
					};
					// With a positive streak and build-up symbols, the bar advances and onWinEnd
					// waits for the build-up animation; with no build-up symbols, onWinEnd runs
					// first and then the bar advances. A zero streak outside free spins ends the
					// win and drains the bar. In free spins it only plays the build-up, without
					// touching the bar.
					if (winningStreak > 0)
					{
						if (consecutiveWinsWin.BuildUpSymbolsSideExperienceData.Count > 0)
						{
							_consecutiveWinsAnimationController.AddProgress (null);
							_consecutiveWinsAnimationController.StartBuildUp (consecutiveWinsWin.BuildUpSymbolsSideExperienceData, onWinEndCallback);
						}
						else {
							onWinEndCallback ();
							_consecutiveWinsAnimationController.AddProgress (null);
						}
					}
					else if (!consecutiveWinsWin.IsInFreeSpins)
					{
						onWinEndCallback();
						_consecutiveWinsAnimationController.ResetProgress(null);
					}
					else
					{
						// If the build-up list is null, StartBuildUp never calls onWinEndCallback;
						// if it is empty, the callback runs at once.
						_consecutiveWinsAnimationController.StartBuildUp(consecutiveWinsWin.BuildUpSymbolsSideExperienceData, onWinEndCallback);
					}
				}
			}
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

		public bool hasSideExperienceToDisplay(IWin win)
		{
			// && binds tighter than ||, so the cast runs only after the win is known to be a
			// SIDE_EXPERIENCE win and cannot throw for other win types.
			return _wildPathSideExperienceDisplayer.hasSideExperienceToDisplay(win) || win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE && ((ISideExperienceWin)win).getSideWinType() == SIDE_WIN_TYPE.CONSECUTIVE_WINS_WIN;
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

		Action<GameObject, Action<Screen>> _addScreenToScreenLaunchingQueue;
		public Action<GameObject, Action<Screen>> addScreenToScreenLaunchingQueue
		{
			get
			{
				return _addScreenToScreenLaunchingQueue;
			}
			set
			{
				_addScreenToScreenLaunchingQueue = value;
			}
		}

		bool _shouldDisableQuickSpin = false;
		public bool shouldDisableQuickSpin 
		{
			get { return _shouldDisableQuickSpin; }
			set { _shouldDisableQuickSpin = value; }
		}

		bool _shouldDisableStopSpin = false;
		public bool shouldDisableStopSpin 
		{
			get { return _shouldDisableStopSpin; }
			set { _shouldDisableStopSpin = value; }
		}
	}
}
