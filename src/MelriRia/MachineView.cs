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

		public void Continue() { throw new NotImplementedException(); }

		public void Continue(string pauseReference)
		{
			spinDirector.Continue(pauseReference);
		}


		/// <summary>
		/// The view object under the machine, with the reel system over the stage's reels.
		/// </summary>
		public static MachineView Create(MachineSettings machineSettings, Transform parent)
		{
			GameObject viewObject = new GameObject("MachineView");
			viewObject.transform.parent = parent;
			MachineView view = viewObject.AddComponent<MachineView>();
			view.machineSettings = machineSettings;
			view.reelSystem = viewObject.AddComponent<ReelSystem>();
			view.reelSystem.Construct(machineSettings);
			return view;
		}

		public bool IsDisplayingLineResults() { throw new NotImplementedException(); }
		public bool IsSpinAnimationInProgress() { throw new NotImplementedException(); }
		public void Pause() { throw new NotImplementedException(); }

		public void Pause(string pauseReference)
		{
			spinDirector.Pause(pauseReference);
		}

		public void ShowAllActiveLines(int activeLines) { throw new NotImplementedException(); }
		public void StopReelMovement(int reelIndex) { throw new NotImplementedException(); }
		public void StopWinCoroutine() { throw new NotImplementedException(); }
		public void changeSpinResult(ISpinResult spinResult) { throw new NotImplementedException(); }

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
			spinDirector.Construct(new SpinAnimator(reelSystem, machineSettings), new LineAnimator(), reelSystem, machineSettings);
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

		public void overrideSpinSpeedThisSpin(SPIN_SPEED_SETTINGS spinSpeed) { throw new NotImplementedException(); }
		public void setIsAutoSpinOn(bool isAutoSpinOn) { throw new NotImplementedException(); }
		public void setScatterEffect(bool isScatterEffectOn) { throw new NotImplementedException(); }
		public void show(ISpinResult spinResult, DirectorDisplayBehaviour displayBehaviour, SPIN_SPEED_SETTINGS spinSpeed) { throw new NotImplementedException(); }
		public void show(ISpinResult spinResult, SPIN_SPEED_SETTINGS spinSpeed) { throw new NotImplementedException(); }

		public void showSymbols(SymbolsArray symbols)
		{
			reelSystem.showSymbols(symbols);
		}
	}
}
