using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The view of a slot machine: its reels and lines. Machine hands it the spin results to show,
	/// pauses and continues it, and hears from it through the spin and win callbacks.
	/// </summary>
	public class MachineView : MonoBehaviour
	{
		public delegate void OnDisplayResult(ISpinResult spinResult);

		public delegate ISpinResult OnNextSpinRequest();

		public delegate void OnSpinAnimationEnd();

		public delegate void OnStopSpinAvailable();

		public delegate void spinEndCallback();

		public delegate void spinStartCallback(ISpinResult spinResult);

		public delegate void winCallback(IWin win);

		public OnDisplayResult onDisplayResult;
		public OnNextSpinRequest onNextSpinRequest;
		public Action onPauseSpot;
		public OnSpinAnimationEnd onSpinAnimationEnd;
		public spinEndCallback onSpinEnd;
		public spinStartCallback onSpinStart;
		public OnStopSpinAvailable onStopSpinAvailable;
		public winCallback onWin;

		private MachineSettings machineSettings;
		private ReelSystem reelSystem;
		private SpinDirector spinDirector;

		/// <summary>
		/// The key of the pauses the machine takes without naming one (Pause(), Continue()).
		/// </summary>
		private const string VIEW_PAUSE_REFERENCE = "MachineView";

		private DirectorDisplayBehaviour displayBehaviour;
		private GameObject scatterEffect;

		public void Continue()
		{
			spinDirector.Continue(VIEW_PAUSE_REFERENCE);
		}

		public void Continue(string pauseReference)
		{
			spinDirector.Continue(pauseReference);
		}


		/// <summary>
		/// The view object under the machine, with the reel system over the stage's reels and the
		/// scatter effect (off).
		/// </summary>
		public static MachineView Create(MachineSettings machineSettings, Transform parent)
		{
			GameObject viewObject = new GameObject("MachineView");
			viewObject.transform.parent = parent;
			MachineView view = viewObject.AddComponent<MachineView>();
			view.machineSettings = machineSettings;
			view.reelSystem = viewObject.AddComponent<ReelSystem>();
			view.reelSystem.Construct(machineSettings);
			view.scatterEffect = new GameObject("ScatterEffect");
			view.scatterEffect.transform.parent = viewObject.transform;
			view.scatterEffect.SetActive(false);
			return view;
		}

		public bool IsDisplayingLineResults()
		{
			return spinDirector.IsDisplayingLines();
		}

		public bool IsSpinAnimationInProgress()
		{
			return spinDirector.IsReelAnimationStarted();
		}

		public void Pause()
		{
			spinDirector.Pause(VIEW_PAUSE_REFERENCE);
		}

		public void Pause(string pauseReference)
		{
			spinDirector.Pause(pauseReference);
		}

		public void ShowAllActiveLines(int activeLines)
		{
			spinDirector.ShowAllActiveLines(activeLines);
		}

		/// <summary>
		/// Stops a turning reel early. The animator needs the strip index of the symbol now at the
		/// top of the window: the lowest strip symbol at or above the resting top row.
		/// </summary>
		public void StopReelMovement(int reelIndex)
		{
			if (!spinDirector.IsCurrentReelMoving(reelIndex))
			{
				return;
			}
			Reel reel = reelSystem.reelsList[reelIndex];
			float topRowY = reel.positionToAdd.y + reel.getSymbolHeight() * (reel.symbolList.Count - 1);
			int firstVisibleSymbol = 0;
			for (int i = 0; i < reel.stripList.Count; i++)
			{
				if (reel.stripList[i].transform.position.y >= topRowY)
				{
					firstVisibleSymbol = i;
				}
			}
			spinDirector.StopReelMovement(reelIndex, firstVisibleSymbol);
		}

		public void StopWinCoroutine()
		{
			spinDirector.StopWinCoroutine();
		}

		public void changeSpinResult(ISpinResult spinResult)
		{
			spinDirector.changeSpinResult(spinResult);
		}

		public ReelSystem getReelSystem()
		{
			return reelSystem;
		}

		/// <summary>
		/// Puts the first result on the reels, then builds what shows the spins over them: the spin
		/// animator (it takes each reel's top symbol as its resting place), the line animator and
		/// the spin director, whose events reach the machine through this view's callbacks.
		/// </summary>
		public void handleInitialData(ResultSet initialResult)
		{
			reelSystem.showSymbols(initialResult.actualSymbolsArray);
			spinDirector = gameObject.AddComponent<SpinDirector>();
			SpinAnimator spinAnimator = new SpinAnimator(reelSystem, machineSettings);
			spinAnimator.handleInitialresultSetData(initialResult);
			spinDirector.Construct(spinAnimator, new LineAnimator(reelSystem, machineSettings), reelSystem, machineSettings);
			spinDirector.onSpinEnd += onDirectorSpinEnd;
			spinDirector.onPauseSpotEnter += () => { if (onPauseSpot != null) onPauseSpot(); };
			spinDirector.displaySpinResultCallBack += (spinResult) => { if (onDisplayResult != null) onDisplayResult(spinResult); };
			spinDirector.onWinCallBack += (win) => { if (onWin != null) onWin(win); };
			spinDirector.onSpinStart += (spinResult) => { if (onSpinStart != null) onSpinStart(spinResult); };
			spinDirector.onStopSpinCanBePerformedEvent += () => { if (onStopSpinAvailable != null) onStopSpinAvailable(); };
			spinDirector.spinAnimationEnd += () => { if (onSpinAnimationEnd != null) onSpinAnimationEnd(); };
		}

		public bool isPaused()
		{
			return spinDirector.isPaused();
		}

		/// <summary>
		/// A spin (with its follow-ups) has shown everything: a follow-up spin the machine hands
		/// back (free spin or cascade step) is shown the same way; otherwise the spin ends, and the
		/// pop-ups queued during it open, as at a pause spot.
		/// </summary>
		private void onDirectorSpinEnd(ISpinResult spinResult, SPIN_SPEED_SETTINGS speed)
		{
			ISpinResult nextSpinResult = onNextSpinRequest();
			if (nextSpinResult != null)
			{
				spinDirector.startSpin(nextSpinResult, displayBehaviour, speed);
				return;
			}
			onSpinEnd();
			if (onPauseSpot != null) onPauseSpot();
		}

		public void overrideSpinSpeedThisSpin(SPIN_SPEED_SETTINGS spinSpeed)
		{
			spinDirector.overrideSpinSpeedThisSpin(spinSpeed);
		}

		public void setIsAutoSpinOn(bool isAutoSpinOn)
		{
			spinDirector.setIsAutoSpinOn(isAutoSpinOn);
		}

		/// <summary>
		/// The scatter effect over the reels is on while free spins run.
		/// </summary>
		public void setScatterEffect(bool isScatterEffectOn)
		{
			scatterEffect.SetActive(isScatterEffectOn);
		}

		public void show(ISpinResult spinResult, DirectorDisplayBehaviour displayBehaviour, SPIN_SPEED_SETTINGS spinSpeed)
		{
			this.displayBehaviour = displayBehaviour;
			spinDirector.startSpin(spinResult, displayBehaviour, spinSpeed);
		}

		public void show(ISpinResult spinResult, SPIN_SPEED_SETTINGS spinSpeed)
		{
			show(spinResult, DirectorDisplayBehaviour.DEFAULT_DISPLAY, spinSpeed);
		}

		public void showSymbols(SymbolsArray symbols)
		{
			reelSystem.showSymbols(symbols);
		}
	}
}
