/*
 * Turns spin results that carry symbols-to-wild side-experience data into a zero-amount side win,
 * then plays that win through an animation controller. Before line display, the director builds a
 * SymbolsToWildSideExperienceWin from two sources: every matching per-symbol entry and the shared
 * tag from the spin's side-experience result data. The displayer is attached to a GameObject
 * together with a controller prefab loaded for the machine. It runs the controller's spin-start
 * animation on each spin and follow-up spin, and its spin-end animation when given such a win,
 * then reports zero to the callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MelriRia;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Side win typed SYMBOLS_REWARD_FREE_SPINS_WIN whose amount is always zero, so it adds nothing
	/// to a payout.
	/// </summary>
	public class SymbolsRewardFreeSpinsWin : ISideExperienceWin
	{
		public bool inFreeSpins = false;
		public List<ISideExperienceResultData> SideExperienceResultData { get; set; }

		public SIDE_WIN_TYPE getSideWinType()
		{
			return SIDE_WIN_TYPE.SYMBOLS_REWARD_FREE_SPINS_WIN;
		}

		public WIN_TYPE getWinType()
		{
			return WIN_TYPE.SIDE_EXPERIENCE;
		}
		public long getWinAmount()
		{
			return 0;
		}
	}

	public class SymbolsToWildSideExperienceDirector : ISideExperienceDirector
	{
		/// <summary>
		/// Keeps every matching entry in reel-result order, duplicates included: two marked symbols
		/// give two items in symbolsData.
		/// </summary>
		public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult)
		{
			var win = new SymbolsToWildSideExperienceWin();
			foreach (var resultSymbol in spinResult.resultSet.actualSymbolsArray.getResultSymbolsList()) {
				foreach (var sideSymbol in resultSymbol.sideExperiences) {
					if (sideSymbol.type == SideExperienceDataType.SYMBOLS_TO_WILD_EXPERIENCE) {
						// The cast depends on the type tag matching the data class; a mismatch
						// throws InvalidCastException.
						var symbolsToWildSideExperienceSymbolData = (SymbolsToWildSideExperienceSymbolData) sideSymbol;
						win.symbolsData.Add(symbolsToWildSideExperienceSymbolData);
					}
				}
			}

			var sideExperiences = spinResult.resultSet.GetSideExperiencesResultData();
			// Takes the first matching entry, so the result data must contain one, or actualData
			// is null when the tag is read.
			var actualData = (SymbolsToWildSideExperienceResultData) sideExperiences.Find(a =>
				a.type == SideExperienceDataType.SYMBOLS_TO_WILD_EXPERIENCE);
			win.sharedSymbolTag = actualData.sharedSymbolTag;
			return win;
		}

		/// <summary>
		/// This experience produces its win only before line display, never after lines or per
		/// position.
		/// </summary>
		public IWin getExperienceWinAfterLines(ISpinResult spinResult)
		{
			return null;
		}

		public IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition)
		{
			return null;
		}

		public void addExperienceDataToWin(ISpinResult spinResult, IWin win)
		{
		}
	}

	public class SymbolsToWildSideExperienceDisplayer : MonoBehaviour, ISideExperienceDisplayer
	{
		public const string ANIMATION_CONTROLLER_TAG = "SymbolsToWildSideExperienceAnimationController";

		private ISymbolsToWildSideExperienceAnimationController m_AnimationController;
		private MachineSettings m_MachineSettings;
		private bool m_shouldDisableStopSpin;
		private bool m_shouldDisableQuickSpin;

		/// <summary>
		/// The order matters because Setup runs on the controller reference, which is assigned only
		/// after the prefab is loaded by machine tag and instantiated under the context, keeping
		/// its world position.
		/// </summary>
		public static SymbolsToWildSideExperienceDisplayer Attach(GameObject context, MachineSettings settings)
		{
			var component = context.AddComponent<SymbolsToWildSideExperienceDisplayer>();
			var prefab = ResourceManager.sharedManager.LoadPrefab("SlotEngine/SideExperience/" + ANIMATION_CONTROLLER_TAG, settings.MACHINE_TAG);
			var go = Instantiate(prefab);
			go.transform.SetParent(context.transform, true);
			component.m_AnimationController = go.GetComponent<ISymbolsToWildSideExperienceAnimationController>();
			component.m_MachineSettings = settings;
			component.m_AnimationController.Setup(settings);
			return component;
		}

		public Action<GameObject, Action<Screen>> addScreenToScreenLaunchingQueue { get; set; }

		public bool shouldDisableQuickSpin
		{
			get { return m_shouldDisableQuickSpin; }
			set { m_shouldDisableQuickSpin = value; }
		}
		public bool shouldDisableStopSpin
		{
			get { return m_shouldDisableStopSpin; }
			set { m_shouldDisableStopSpin = value; }
		}

		/// <summary>
		/// Waits for the controller's end animation with the stop-spin state, then clears the flag
		/// so the next spin starts unpressed, and reports zero won.
		/// </summary>
		private IEnumerator onSpinEnd(SymbolsToWildSideExperienceWin win, Action<long> onWin)
		{
			yield return StartCoroutine(m_AnimationController.OnSpinEnd(win, m_isStopSpinPressed));
			m_isStopSpinPressed = false;
			onWin(0);
		}
		public void SetOnDisplayWinGain(Action<long> onWinGain)
		{

		}

		public void SetOnFreeSpinsUpdate(Action onFreeSpinsUpdate)
		{
		}

		private bool m_isStopSpinPressed = false;
		/// <summary>
		/// The flag is stored before the type checks; any other win type is ignored and onWinEnd is
		/// never called for it.
		/// </summary>
		public void DisplaySideExperience(IWin win, bool isStopSpinPressed, Action<long> onWinEnd)
		{
			m_isStopSpinPressed = isStopSpinPressed;
			if (win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE)
			{
				var sideWin = (ISideExperienceWin)win;
				if (sideWin.getSideWinType() == SIDE_WIN_TYPE.SYMBOLS_TO_WILD_WIN)
				{
					StartCoroutine(onSpinEnd((SymbolsToWildSideExperienceWin)win, onWinEnd)); return;
				}
			}
		}

		public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult)
		{
			StartCoroutine(m_AnimationController.OnSpinStart());
		}

		public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult)
		{
			// Follow-up spins replay the same spin-start animation as a normal spin.
			var coroutine = StartCoroutine(m_AnimationController.OnSpinStart());
		}

		public void DisplaySideExperienceOnSpinEnd()
		{
		}

		public void DisplayInitialState(ResultSet spinResult)
		{
		}

		public bool hasSideExperienceToDisplay(IWin win)
		{
			// Uses the same test as DisplaySideExperience, so only wins this displayer will
			// animate are reported.
			return win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE && ((ISideExperienceWin)win).getSideWinType() == SIDE_WIN_TYPE.SYMBOLS_TO_WILD_WIN;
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

	public class SymbolsToWildSideExperienceWin : ISideExperienceWin
	{
		/// <summary>
		/// Copied from the spin's symbols-to-wild result data by the director.
		/// </summary>
		public string sharedSymbolTag;

		public List<SymbolsToWildSideExperienceSymbolData> symbolsData = new List<SymbolsToWildSideExperienceSymbolData>();

		public List<ISideExperienceResultData> SideExperienceResultData { get; set; }

		public WIN_TYPE getWinType()
		{
			return WIN_TYPE.SIDE_EXPERIENCE;
		}
		public long getWinAmount()
		{
			return 0;
		}

		public SIDE_WIN_TYPE getSideWinType()
		{
			return SIDE_WIN_TYPE.SYMBOLS_TO_WILD_WIN;
		}
	}
}
