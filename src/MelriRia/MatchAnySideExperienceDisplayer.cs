using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Shows the match-any side experience's wins on a machine: the animation runner of the prefab
	/// ANIMATION_RUNNER_PREFAB (ISideExperienceAnimationRunner) turns the spin's wilds, then the win
	/// goes back to the machine. At the next spin the wilds' overlays go and the symbols show again.
	/// </summary>
	public class MatchAnySideExperienceDisplayer : MonoBehaviour, ISideExperienceDisplayer
	{
		public const string ANIMATION_RUNNER_PREFAB = "MatchAnySideExperienceAnimationRunner";

		private ISideExperienceAnimationRunner animationRunner;
		private List<MatchAnySideExperienceSymbolData> shownWilds = new List<MatchAnySideExperienceSymbolData>();

		public static ISideExperienceDisplayer Create(GameObject parent, MachineSettings machineSettings)
		{
			MatchAnySideExperienceDisplayer displayer = parent.AddComponent<MatchAnySideExperienceDisplayer>();
			GameObject runner = Instantiate(ResourceManager.sharedManager.LoadPrefab(ANIMATION_RUNNER_PREFAB, machineSettings.MACHINE_TAG));
			runner.transform.parent = parent.transform;
			displayer.animationRunner = (ISideExperienceAnimationRunner)runner.GetComponent(typeof(ISideExperienceAnimationRunner));
			return displayer;
		}

		public Action<GameObject, Action<Screen>> addScreenToScreenLaunchingQueue { get; set; }

		public bool shouldDisableQuickSpin { get { return false; } }

		public bool shouldDisableStopSpin { get { return false; } }

		public bool hasSideExperienceToDisplay(IWin win)
		{
			return win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE && ((ISideExperienceWin)win).getSideWinType() == SIDE_WIN_TYPE.MATCH_ANY_WIN;
		}

		public void DisplaySideExperience(IWin win, bool isStopSpinPressed, Action<long> onWinEnd)
		{
			StartCoroutine(displayWilds((MatchAnySideExperienceWin)win, onWinEnd));
		}

		private IEnumerator displayWilds(MatchAnySideExperienceWin win, Action<long> onWinEnd)
		{
			shownWilds = win.getSymbolsSideExperienceData();
			yield return new WaitForSeconds(animationRunner.animationStartDelay);
			yield return StartCoroutine(animationRunner.runSideExperienceAnimation(shownWilds));
			yield return new WaitForSeconds(animationRunner.wildAnimationDuration + animationRunner.animationDuration);
			onWinEnd(win.getWinAmount());
		}

		/// <summary>
		/// The runner hides a wild's sprite under an overlay parented to the symbol; the symbol is
		/// reused by the next spin, so both are put back.
		/// </summary>
		public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult)
		{
			foreach (MatchAnySideExperienceSymbolData wild in shownWilds)
			{
				foreach (Transform child in wild.symbol.transform)
				{
					if (child.gameObject != wild.symbol.sprite.gameObject)
					{
						Destroy(child.gameObject);
					}
				}
				wild.symbol.sprite.gameObject.SetActive(true);
			}
			shownWilds.Clear();
		}

		public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult)
		{
			DisplaySideExperienceOnSpinStart(spinResult);
		}

		public void DisplaySideExperienceOnSpinEnd() { }
		public void DisplayInitialState(ResultSet spinResult) { }
		public void SetOnDisplayWinGain(Action<long> onWinGain) { }
		public void SetOnFreeSpinsUpdate(Action onFreeSpinsUpdate) { }
		public bool shouldPromptProgressLossOnExit() { return false; }
		public void OnMachineExit() { }
		public void onBetUpPressed() { }
		public void onBetDownPressed() { }
		public void onMaxBetPressed() { }
	}
}
