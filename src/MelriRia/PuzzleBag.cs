using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class PuzzleBag : MonoBehaviour
	{
		public const string PUZZLE_BAG_RESOURCE_PATH = "PUZZLE_BAG_RESOURCE_PATH";
		public const string PUZZLE_BAG_RESOURCE_REQUEST_TAG = "PUZZLE_BAG_RESOURCE_REQUEST_TAG";

		public int currentPieces;
		public PuzzleFrame puzzleFrame;

		public GameObject AddItem(string text) { throw new NotImplementedException(); }
		public void Close(Action callback) { throw new NotImplementedException(); }
		public void Open(Action callback) { throw new NotImplementedException(); }
		public void Reset() { throw new NotImplementedException(); }
		public void ShowCompleteExperience(long amount, Action callback) { throw new NotImplementedException(); }
		public Vector3 getPuzzleItemPosition(string text) { throw new NotImplementedException(); }
		public void setIsEnabled(bool flag) { throw new NotImplementedException(); }
	}
}
