/*
 * Drives a puzzle frame made of inspector-set objects, each piece keyed by an item ID. Start wires
 * the collect button and finds the amount text, then Reset hides every piece, the back, the
 * complete image and the collect menu. ShowItem and HideItem switch single pieces on and off. The
 * completion sequence flips the complete image edge-on, swaps in the postcard back and collect
 * menu showing the amount, and scales back up; the stored end action fires once when collect is
 * pressed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	[Serializable]
	public class PuzzleFrameItem
	{
		/// <summary>
		/// Matched with exact string equality; with duplicate IDs, List.Find returns the first
		/// match.
		/// </summary>
		public string itemID;
		public GameObject itemObject;
	}

	public class PuzzleFrame : MonoBehaviour
	{
		public List<PuzzleFrameItem> puzzleFrameItems = new List<PuzzleFrameItem>();
		public GameObject postcardBack;
		public GameObject completeObject;
		public GameObject CollectMenu;

		public GameObject collectButtonObject;

		public GameObject collectTextAmountObject;

		public SpriteRenderer flashScreen;

		public GameObject instructions;

		public GameObject frameOverlay;

		public List<GameObject> puzzleFrameEdges;

		ITextComponent _collectTextAmount;
		/// <summary>
		/// Set by CompleteExperience and cleared after it runs, so repeated clicks call it once.
		/// </summary>
		Action _onCollect;


		void Start()
		{
			tk2dUIItem collectButton = collectButtonObject.GetComponent<tk2dUIItem>();
			collectButton.OnClick += onCollect;
			_collectTextAmount = (ITextComponent)collectTextAmountObject.GetComponent(typeof(ITextComponent));
			Reset();
		}

		public void ShowInstructions()
		{
			instructions.SetActive(true);
		}

		public void HideInstructions()
		{
			instructions.SetActive(false);
		}

		public void SetAtlas(string name, string resourceRequestTag)
		{
			// The object is looked up as name plus "Atlas", so "X" loads "XAtlas", under the
			// puzzle bag tag; resourceRequestTag is not used.
			GameObject prefab = ResourceManager.sharedManager.LoadPrefab(name + "Atlas", PuzzleBag.PUZZLE_BAG_RESOURCE_REQUEST_TAG);
			tk2dSpriteCollectionData sprites  = prefab.GetComponent<tk2dSpriteCollectionData>();
			if (sprites != null)
			{
				foreach (PuzzleFrameItem item in puzzleFrameItems)
				{
					tk2dSprite sprite = item.itemObject.GetComponent<tk2dSprite>();
					// Each sprite keeps its current sprite name but switches to the new
					// collection, so that collection must contain the same names.
					bool spriteSet = sprite.SetSprite(sprites, sprite.CurrentSprite.name);
				}

				tk2dSprite sprite2 = completeObject.GetComponent<tk2dSprite>();
				bool spriteSet2 = sprite2.SetSprite(sprites, sprite2.CurrentSprite.name);
			}
		}

		public void Reset()
		{
			foreach (PuzzleFrameItem item in puzzleFrameItems)
			{
				item.itemObject.SetActive(false);
			}
			completeObject.SetActive(false);
			tk2dSprite sprite = completeObject.GetComponent<tk2dSprite>();
			// Turns the sprite back on after CompleteExperience turned it off.
			sprite.enabled = true;
			postcardBack.SetActive(false);
			CollectMenu.SetActive(false);
		}

		void onCollect()
		{
			if (_onCollect != null)
			{
				_onCollect();
				_onCollect = null;
			}
		}

		public GameObject ShowItem(string itemID)
		{
			// List.Find returns the first piece whose ID matches, or null if none does.
			PuzzleFrameItem item = puzzleFrameItems.Find(delegate (PuzzleFrameItem item2)  { return item2.itemID == itemID;});
			if (item == null)
			{
				LogManager.sharedManager.LogError("Puzzle Frame Item Does Not Exist for item ID: " + itemID);
			}
			item.itemObject.SetActive(true);
			return item.itemObject;
		}

		public void HideItem(string itemID)
		{
			PuzzleFrameItem item = puzzleFrameItems.Find(delegate (PuzzleFrameItem item2)  { return item2.itemID == itemID;});
			item.itemObject.SetActive(false);
		}

		public Vector3 getPuzzleItemPositon(string itemID)
		{
			PuzzleFrameItem item = puzzleFrameItems.Find(delegate (PuzzleFrameItem item2)  { return item2.itemID == itemID;});
			return item.itemObject.transform.position;
		}

		public void showCompleteExperience(Action OnEnd, long winAmount)
		{
			CompleteExperience(OnEnd, winAmount);
		}

		public void Flash()
		{
			// Fades to fully opaque in 0.2s, then back to clear in 0.2s, one after the other, for
			// 0.4s in all.
			GoTweenChain tweenChain = new GoTweenChain();
			tweenChain.append(flashScreen.Fade(.2f, 1f));
			tweenChain.append(flashScreen.Fade(.2f, 0));
			tweenChain.play();
		}
		
		public void ShowCompletePuzzle()
		{
			Reset();
			completeObject.SetActive(true);
		}

		/// <summary>
		/// From 0 to 0.5s the image scales to zero width; when that ends, the back, the menu and
		/// the formatted amount appear; from 0.5s to 1s it scales back to full size. onEnd is
		/// stored at once, so collect can fire it before the tween ends.
		/// </summary>
		void CompleteExperience(Action onEnd, long winAmount)
		{
			GoTweenFlow tweenFlow = new GoTweenFlow();
			AbstractGoTween tween = completeObject.transform
				.scaleTo(.5f, new Vector3(0,1f))
				.setOnCompleteHandler(x => 
				                      {
									tk2dSprite sprite = completeObject.GetComponent<tk2dSprite>();
									sprite.enabled = false;
									postcardBack.SetActive(true);
									CollectMenu.SetActive(true);
									_collectTextAmount.text = Tools.getNumericFormatString(winAmount);
				});
			tweenFlow.insert(0, tween);
			tweenFlow.insert(.5f, completeObject.transform.scaleTo(.5f, Vector3.one));
			tweenFlow.play();
			_onCollect = onEnd;
		}

		public int getTotalNumberOfPieces()
		{
			// The number of configured pieces, whether shown or hidden.
			return puzzleFrameItems.Count;
		}


	}
}
