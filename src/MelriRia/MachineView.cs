using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class MachineView : MonoBehaviour
	{
		public delegate void OnDisplayResult(ISpinResult iSpinResult);

		public delegate ISpinResult OnNextSpinRequest();

		public delegate void OnSpinAnimationEnd();

		public delegate void OnStopSpinAvailable();

		public delegate void spinEndCallback();

		public delegate void spinStartCallback(ISpinResult iSpinResult);

		public delegate void winCallback(IWin iWin);

		public OnDisplayResult onDisplayResult;
		public OnNextSpinRequest onNextSpinRequest;
		public Action onPauseSpot;
		public OnSpinAnimationEnd onSpinAnimationEnd;
		public spinEndCallback onSpinEnd;
		public spinStartCallback onSpinStart;
		public OnStopSpinAvailable onStopSpinAvailable;
		public winCallback onWin;

		public void Continue() { throw new NotImplementedException(); }
		public void Continue(string text) { throw new NotImplementedException(); }
		public static MachineView Create(MachineSettings machineSettings, Transform transform) { throw new NotImplementedException(); }
		public bool IsDisplayingLineResults() { throw new NotImplementedException(); }
		public bool IsSpinAnimationInProgress() { throw new NotImplementedException(); }
		public void Pause() { throw new NotImplementedException(); }
		public void Pause(string text) { throw new NotImplementedException(); }
		public void ShowAllActiveLines(int number) { throw new NotImplementedException(); }
		public void StopReelMovement(int number) { throw new NotImplementedException(); }
		public void StopWinCoroutine() { throw new NotImplementedException(); }
		public void changeSpinResult(ISpinResult iSpinResult) { throw new NotImplementedException(); }
		public ReelSystem getReelSystem() { throw new NotImplementedException(); }
		public void handleInitialData(ResultSet resultSet) { throw new NotImplementedException(); }
		public bool isPaused() { throw new NotImplementedException(); }
		public void overrideSpinSpeedThisSpin(SPIN_SPEED_SETTINGS spin_speed_settings) { throw new NotImplementedException(); }
		public void setIsAutoSpinOn(bool flag) { throw new NotImplementedException(); }
		public void setScatterEffect(bool flag) { throw new NotImplementedException(); }
		public void show(ISpinResult iSpinResult, DirectorDisplayBehaviour directorDisplayBehaviour, SPIN_SPEED_SETTINGS spin_speed_settings) { throw new NotImplementedException(); }
		public void show(ISpinResult iSpinResult, SPIN_SPEED_SETTINGS spin_speed_settings) { throw new NotImplementedException(); }
		public void showSymbols(SymbolsArray symbolsArray) { throw new NotImplementedException(); }
	}
}
