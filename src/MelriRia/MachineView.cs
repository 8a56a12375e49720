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

		public void Continue() { throw new NotImplementedException(); }
		public void Continue(string pauseReference) { throw new NotImplementedException(); }
		public static MachineView Create(MachineSettings machineSettings, Transform parent) { throw new NotImplementedException(); }
		public bool IsDisplayingLineResults() { throw new NotImplementedException(); }
		public bool IsSpinAnimationInProgress() { throw new NotImplementedException(); }
		public void Pause() { throw new NotImplementedException(); }
		public void Pause(string pauseReference) { throw new NotImplementedException(); }
		public void ShowAllActiveLines(int activeLines) { throw new NotImplementedException(); }
		public void StopReelMovement(int reelIndex) { throw new NotImplementedException(); }
		public void StopWinCoroutine() { throw new NotImplementedException(); }
		public void changeSpinResult(ISpinResult spinResult) { throw new NotImplementedException(); }
		public ReelSystem getReelSystem() { throw new NotImplementedException(); }
		public void handleInitialData(ResultSet initialResult) { throw new NotImplementedException(); }
		public bool isPaused() { throw new NotImplementedException(); }
		public void overrideSpinSpeedThisSpin(SPIN_SPEED_SETTINGS spinSpeed) { throw new NotImplementedException(); }
		public void setIsAutoSpinOn(bool isAutoSpinOn) { throw new NotImplementedException(); }
		public void setScatterEffect(bool isScatterEffectOn) { throw new NotImplementedException(); }
		public void show(ISpinResult spinResult, DirectorDisplayBehaviour displayBehaviour, SPIN_SPEED_SETTINGS spinSpeed) { throw new NotImplementedException(); }
		public void show(ISpinResult spinResult, SPIN_SPEED_SETTINGS spinSpeed) { throw new NotImplementedException(); }
		public void showSymbols(SymbolsArray symbols) { throw new NotImplementedException(); }
	}
}
