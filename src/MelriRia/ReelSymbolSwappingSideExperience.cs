/*
 * Prepares result symbols for a symbol-swapping feature. The constructor loads the swapper prefab
 * once. HandleResultSymbol stores the Symbol on each swapping entry and, when the entry asks for a
 * change, acts by method. UNIFORM and NON_UNIFORM overlay a swapper instance and hide the original
 * sprite. SINGULAR sets the sprite directly to the target item. The other hooks, Reset included,
 * are empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia {
	public class ReelSymbolSwappingSideExperience : ISideExperienceOnReel {
		private string resourceRequestTag;
		private Reel reel;
		private MachineSettings machineSettings;

		/// <summary>
		/// Prefab loaded once in the constructor and cloned once per swapped result symbol.
		/// </summary>
		private GameObject swappingObject;

		public ReelSymbolSwappingSideExperience(string resourceRequestTag, MachineSettings machineSettings, Reel reel) {
			swappingObject = ResourceManager.sharedManager.LoadPrefab(BagOfCoins.AssetBundleName._PrefabNamespace__out__symbol_side_bar_Symbol_Swapper_Prefab, resourceRequestTag);
			this.reel = reel;
			this.resourceRequestTag = resourceRequestTag;
			this.machineSettings = machineSettings;
		}

		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData) {
			foreach (ISideExperienceSymbolData sideExperienceData in symbolData.sideExperiences) {
				switch (sideExperienceData.type) {
					case SideExperienceDataType.SYMBOL_SWAPPING_EXPERIENCE:
						SymbolSwappingSideExperienceSymbolData swappingData = (SymbolSwappingSideExperienceSymbolData)sideExperienceData;
						swappingData.symbol = symbol;

						if (swappingData.shouldChangeSymbol) {
							// The two overlay methods share this path; a method that is none of
							// the three changes nothing.
							if (swappingData.swappingMethod.Equals(e_swappingMethod.NON_UNIFORM) || swappingData.swappingMethod.Equals(e_swappingMethod.UNIFORM)) {
								GameObject swappingObjectInstance = null;
								swappingObjectInstance = GameObject.Instantiate(swappingObject) as GameObject;
								swappingObjectInstance.gameObject.transform.parent = symbol.sprite.gameObject.transform;
								// Centred on the symbol's sprite and offset by -0.1 on local z,
								// just off the sprite's plane.
								swappingObjectInstance.transform.localPosition = Vector3.zero + new Vector3(0f, 0f, -0.1f);

								// The entry keeps the overlay instance so code holding the entry
								// can reach it.
								swappingData.swappingSymbol = swappingObjectInstance;

								// An alpha of 0 hides the original sprite but leaves it in place
								// under the overlay.
								symbol.sprite.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);
							} else if (swappingData.swappingMethod.Equals(e_swappingMethod.SINGULAR)) {
								// uniformSymbolToChangeTo is an item identifier. Only the first
								// sprite name is used.
								List<string> spriteNames = machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames(machineSettings.HEIGHT_CONFIGURATION.getSymbolDimensionByItemId(swappingData.uniformSymbolToChangeTo).symbolIdentifier, swappingData.uniformSymbolToChangeTo);

								bool status = symbol.sprite.SetSprite(spriteNames[0]);
							}
						}
						break;
				}
			}
		}

		public void OnReelMovementStop(int reelIndex) {
		}

		public void Reset() {
		}

		public bool shouldAnimateReel(ISpinResult previousSpinResult, ISpinResult currentSpinResult, int reelIndex) {
			return true;
		}

		public void HandleStripList(List<Symbol> stripList) {
		}

		public void modifyReelBeforeAnimation(int reelIndex, ISpinResult previousSpinResult, ISpinResult currentSpinResult) {
		}
	}
}
