/*
 * Attaches a puzzle-piece object to each result symbol whose data has a puzzle entry, and removes
 * them all on Reset. HandleResultSymbol loads the piece prefab, instantiates it under the symbol's
 * sprite and configures it from the entry. It records the piece both in puzzlePieceObjects and on
 * the entry. Reset destroys the recorded objects and empties the list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia {
	public class ReelPuzzleSideExperience : ISideExperienceOnReel {
		/// <summary>
		/// Holds every piece created since the last Reset, which is the only place they are
		/// destroyed.
		/// </summary>
		private List<GameObject> puzzlePieceObjects = new List<GameObject>();
		private string resourceRequestTag = string.Empty;

		public ReelPuzzleSideExperience(string resourceRequestTag) {
			this.resourceRequestTag = resourceRequestTag;
		}

		public void OnReelMovementStop(int reelIndex) {
		}

		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData) {
			foreach (ISideExperienceSymbolData sideExperienceData in symbolData.sideExperiences) {
				switch (sideExperienceData.type) {
					case SideExperienceDataType.PUZZLE_EXPERIENCE:
						PuzzleSideExperienceSymbolData puzzleData = (PuzzleSideExperienceSymbolData)sideExperienceData;
						// The prefab is requested with the puzzle bag's own resource tag, not the
						// tag passed to this constructor.
						GameObject puzzlePiecePrefab = ResourceManager.sharedManager.LoadPrefab(BagOfCoins.AssetBundleName._PrefabNamespace__Puzzle_Bag_PUZZLE_PIECE_PREFAB, PuzzleBag.PUZZLE_BAG_RESOURCE_REQUEST_TAG);
						GameObject puzzlePieceObject = GameObject.Instantiate(puzzlePiecePrefab) as GameObject;
						PuzzlePiece puzzlePiece = puzzlePieceObject.GetComponent<PuzzlePiece>();

						puzzlePiece.gameObject.transform.parent = symbol.sprite.gameObject.transform;
						// Centred on the parent sprite and offset by -0.1 on local z, just off the
						// sprite's plane.
						puzzlePiece.transform.localPosition = Vector3.zero + new Vector3(0f, 0f, -0.1f);

						puzzlePiece.setPuzzlePiece(puzzleData.puzzlePiece, puzzleData.puzzlePieceAtlas);
						puzzlePieceObjects.Add(puzzlePiece.gameObject);

						puzzleData.puzzlePieceObject = puzzlePiece.gameObject;
						break;
				}
			}
		}

		public void Reset() {
			foreach (GameObject puzzlePieceObject in puzzlePieceObjects) {
				// Pieces may already be gone with their parent symbol; Unity's overloaded null
				// check skips destroyed objects.
				if (puzzlePieceObject != null) {
					GameObject.Destroy(puzzlePieceObject);
				}
			}
			puzzlePieceObjects.Clear();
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
