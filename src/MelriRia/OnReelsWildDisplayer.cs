/*
 * Adds a displayer component to a parent object that plays the on-reels-wild animation for
 * matching wins. Create adds the component and stores the machine settings at once, and Unity runs
 * Start later, so the settings are set when Start loads the animator prefab under this object and
 * sets up its animation controller. DisplaySideExperience checks that the win is an on-reels-wild
 * side experience, then starts the controller's animation coroutine on this component with a
 * callback that reports the win amount to onWinEnd. Most other interface members do nothing, and
 * the quick-spin, stop-spin and screen-queue members only store their values.
 */
using System;
using System.Collections.Generic;
using MelriRia;
using UnityEngine;

namespace MelriRia
{
	public class OnReelsWildDisplayer : MonoBehaviour, ISideExperienceDisplayer
	{
		private MachineSettings _machineSettings;
		private bool _shouldDisableQuickSpin;
		private bool _shouldDisableStopSpin;
		private Action<GameObject, Action<Screen>> _addScreenToScreenLaunchingQueue;
		/// <summary>
		/// Assigned only in Start, so DisplaySideExperience needs Start to have run first; before
		/// that the field is null.
		/// </summary>
		private OnReelsWildAnimationController _onReelsWildAnimationController;

		public bool shouldDisableQuickSpin
		{
			get { return _shouldDisableQuickSpin; }
			set { _shouldDisableQuickSpin = value; }
		}

		public bool shouldDisableStopSpin
		{
			get { return _shouldDisableStopSpin; }
			set { _shouldDisableStopSpin = value; }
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
			get { return _addScreenToScreenLaunchingQueue; }
			set { _addScreenToScreenLaunchingQueue = value; }
		}

		public void SetOnFreeSpinsUpdate(Action onFreeSpinsUpdate)
		{
		}

		/// <summary>
		/// Construct runs before Unity calls Start, so Start can read the machine tag.
		/// </summary>
		public static ISideExperienceDisplayer Create(GameObject parent, MachineSettings machineSettings)
		{
			OnReelsWildDisplayer onReelsWildDisplayer = parent.AddComponent<OnReelsWildDisplayer>();
			onReelsWildDisplayer.Construct(machineSettings);
			return onReelsWildDisplayer;
		}

		void Construct(MachineSettings machineSettings)
		{
			_machineSettings = machineSettings;
		}

		public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult)
		{
		}

		public void SetOnDisplayWinGain(Action<long> onWinGain)
		{
		}

		/// <summary>
		/// isStopSpinPressed is ignored; onWinEnd is handed on to the animation as part of a
		/// callback.
		/// </summary>
		public void DisplaySideExperience(IWin win, bool isStopSpinPressed, Action<long> onWinEnd)
		{
			DisplaySideExperienceCoroutine(win, onWinEnd);
		}

		public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult)
		{
		}

		public void DisplaySideExperienceOnSpinEnd()
		{
		}

		public void DisplayInitialState(ResultSet spinResult)
		{
		}

		/// <summary>
		/// True only for a SIDE_EXPERIENCE win whose side type is ON_REELS_WILD; the cast expects
		/// every SIDE_EXPERIENCE win to implement ISideExperienceWin.
		/// </summary>
		public bool hasSideExperienceToDisplay(IWin win)
		{
			if (win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE)
			{
				ISideExperienceWin sideExperienceWin = (ISideExperienceWin) win;

				if (sideExperienceWin.getSideWinType() == SIDE_WIN_TYPE.ON_REELS_WILD)
				{
					return true;
				}
			}

			return false;
		}

		public bool shouldPromptProgressLossOnExit()
		{
			return false;
		}

		public void OnMachineExit()
		{
		}

		/// <summary>
		/// Not an iterator itself: it starts the controller's RunAnimation enumerator as a
		/// coroutine owned by this component.
		/// </summary>
		void DisplaySideExperienceCoroutine(
			IWin win,
			Action<long> onWinEnd)
		{
			if (win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE)
			{
				ISideExperienceWin sideExperienceWin = (ISideExperienceWin) win;

				if (sideExperienceWin.getSideWinType() == SIDE_WIN_TYPE.ON_REELS_WILD)
				{
					// The cast expects every win with the ON_REELS_WILD side type to be an
					// OnReelsWildWin.
					OnReelsWildWin onReelsWildWin = (OnReelsWildWin) win;

					List<OnReelsWildSymbolData> symbolsSideExperienceData = onReelsWildWin.getSymbolsSideExperienceData();

					// The amount is read when the callback runs, not when the lambda is built.
					Action callback = () => { onWinEnd(onReelsWildWin.getWinAmount()); };

					Coroutine coroutine =
						StartCoroutine(_onReelsWildAnimationController.RunAnimation(symbolsSideExperienceData, callback)); 
				}
			}
			else
			{
				LogManager.sharedManager.LogError("UNREACHABLE CODE REACHED");
			}
		}
		
		void Start()
		{
			GameObject prefab = ResourceManager.sharedManager.LoadPrefab("On_Reels_Wild_Animator", _machineSettings.MACHINE_TAG);

			GameObject instance = (GameObject) GameObject.Instantiate(prefab);
			// Parenting to this transform keeps the animator under the displayer's object.
			instance.transform.parent = this.transform;

			_onReelsWildAnimationController = (OnReelsWildAnimationController) instance.GetComponent(typeof(OnReelsWildAnimationController));
			_onReelsWildAnimationController.Setup(_machineSettings); 
		}
	}
}
