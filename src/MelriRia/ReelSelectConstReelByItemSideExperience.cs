/*
 * Passes the reel events of the select-const-reel experience to the scene's animation controller.
 * A reel stop destroys wild symbols and Reset resets animations; both do nothing when no
 * controller is found. For each result symbol it stores the live Symbol on any SELECT_CONST_REEL
 * data so later animation can reach it. Every reel is animated, and the other hooks are empty.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia{
	public class ReelSelectConstReelByItemSideExperience : ISideExperienceOnReel {

		private MachineSettings _machineSettings;
		private string _resourceRequestTag = string.Empty;

		public ReelSelectConstReelByItemSideExperience (string resourceRequestTag, MachineSettings machineSettings) {
			this._resourceRequestTag = resourceRequestTag;
			_machineSettings = machineSettings;
		}

		public void OnReelMovementStop (int reelIndex) {
			// FindObjectOfType searches the loaded scene on each call, so the controller does not
			// have to be registered beforehand.
			SelectConstReelByItemSideExperienceAnimationController animationController = GameObject.FindObjectOfType<SelectConstReelByItemSideExperienceAnimationController> ();
			if (animationController != null) {
				animationController.destroyWildSymbols ();
			}
		}

		public void HandleResultSymbol (Symbol symbol, ResultSymbolData symbolData) {
			foreach (var sideExperience in symbolData.sideExperiences) {
				if (sideExperience.type == SideExperienceDataType.SELECT_CONST_REEL) {
					// The cast expects every SELECT_CONST_REEL entry to be a
					// SelectConstReelByItemSideExperienceSymbolData; an entry of any other class
					// throws InvalidCastException.
					SelectConstReelByItemSideExperienceSymbolData symbolSideExperience = (SelectConstReelByItemSideExperienceSymbolData)sideExperience;
					symbolSideExperience.symbol = symbol;
				}
			}
		}

		public void Reset () {
			SelectConstReelByItemSideExperienceAnimationController animationController = GameObject.FindObjectOfType<SelectConstReelByItemSideExperienceAnimationController> ();
			if (animationController != null) {
				animationController.resetAnimations ();
			}
		}

		public bool shouldAnimateReel(ISpinResult previousSpinResult, ISpinResult currentSpinResult, int reelIndex) {
			return true;
		}

		public void modifyReelBeforeAnimation(int reelIndex, ISpinResult previousSpinResult, ISpinResult currentSpinResult) {
		}

		public void HandleStripList(List<Symbol> stripList) {
		}
	}
}
