using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The puzzle side experience's bag: it opens and closes over the machine, holds the collected
	/// pieces in its puzzle frame and shows the completed puzzle's win. Its prefab, atlases and
	/// sounds load under PUZZLE_BAG_RESOURCE_REQUEST_TAG.
	/// </summary>
	public class PuzzleBag : MonoBehaviour
	{
		public const string PUZZLE_BAG_RESOURCE_PATH = "PuzzleBag";
		public const string PUZZLE_BAG_RESOURCE_REQUEST_TAG = "Puzzle";

		public int currentPieces;
		public PuzzleFrame puzzleFrame;

		public GameObject AddItem(string itemID) { throw new NotImplementedException(); }
		public void Close(Action onComplete) { throw new NotImplementedException(); }
		public void Open(Action onComplete) { throw new NotImplementedException(); }
		public void Reset() { throw new NotImplementedException(); }
		public void ShowCompleteExperience(long winAmount, Action onComplete) { throw new NotImplementedException(); }
		public Vector3 getPuzzleItemPosition(string itemID) { throw new NotImplementedException(); }
		public void setIsEnabled(bool isEnabled) { throw new NotImplementedException(); }
	}
}
