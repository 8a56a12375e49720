using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The puzzle side experience's bag: it opens and closes over the machine, holds the collected
	/// pieces in its puzzle frame and shows the completed puzzle's win. Its prefab, atlases and
	/// sounds load under PUZZLE_BAG_RESOURCE_REQUEST_TAG. A tap on the bag's button opens or
	/// closes the frame, except during a spin.
	/// </summary>
	public class PuzzleBag : MonoBehaviour
	{
		public const string PUZZLE_BAG_RESOURCE_PATH = "PuzzleBag";
		public const string PUZZLE_BAG_RESOURCE_REQUEST_TAG = "Puzzle";
		private const float OPEN_CLOSE_DURATION = 0.3f;

		public int currentPieces;
		public PuzzleFrame puzzleFrame;
		public tk2dUIItem bagButton;

		private bool isOpen;

		private void Awake()
		{
			bagButton.OnClick += onBagButton;
		}

		private void onBagButton()
		{
			if (isOpen)
			{
				Close(null);
			}
			else
			{
				Open(null);
			}
		}

		/// <summary>
		/// Puts a collected piece in its place in the frame.
		/// </summary>
		public GameObject AddItem(string itemID)
		{
			currentPieces++;
			return puzzleFrame.ShowItem(itemID);
		}

		/// <summary>
		/// The frame shrinks away, then hides.
		/// </summary>
		public void Close(Action onComplete)
		{
			isOpen = false;
			Go.addTween(puzzleFrame.transform.scaleTo(OPEN_CLOSE_DURATION, Vector3.zero).setOnCompleteHandler(x =>
			{
				puzzleFrame.gameObject.SetActive(false);
				if (onComplete != null)
				{
					onComplete();
				}
			}));
		}

		/// <summary>
		/// The frame shows and grows to its full size.
		/// </summary>
		public void Open(Action onComplete)
		{
			isOpen = true;
			puzzleFrame.gameObject.SetActive(true);
			puzzleFrame.transform.localScale = Vector3.zero;
			Go.addTween(puzzleFrame.transform.scaleTo(OPEN_CLOSE_DURATION, Vector3.one).setOnCompleteHandler(x =>
			{
				if (onComplete != null)
				{
					onComplete();
				}
			}));
		}

		/// <summary>
		/// An empty frame for the next puzzle.
		/// </summary>
		public void Reset()
		{
			currentPieces = 0;
			puzzleFrame.Reset();
		}

		public void ShowCompleteExperience(long winAmount, Action onComplete)
		{
			puzzleFrame.showCompleteExperience(onComplete, winAmount);
		}

		public Vector3 getPuzzleItemPosition(string itemID)
		{
			return puzzleFrame.getPuzzleItemPositon(itemID);
		}

		public void setIsEnabled(bool isEnabled)
		{
			bagButton.enabled = isEnabled;
		}
	}
}
