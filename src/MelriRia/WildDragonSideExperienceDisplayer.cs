using System;
using System.Collections;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Shows the Wild Dragon experience for a machine (Machine): before the lines the dragon
	/// (the machine's "WildDragon" view, a DragonReferenceHolder) breathes fire over the symbols
	/// collection, in front of the background, and the symbols it marked turn into dragon wilds
	/// ("ITEM_WILD_DRAGON"); a teaser turns its shown item back into the dragon wild.
	/// </summary>
	public class WildDragonSideExperienceDisplayer : MonoBehaviour, ISideExperienceDisplayer
	{
		public const string WILD_DRAGON_PREFAB = "WildDragon";
		public const string WILD_DRAGON_ITEM = "ITEM_WILD_DRAGON";
		private const float FIRE_DURATION = 1f;
		private const float REVEAL_DURATION = 0.5f;

		private MachineSettings machineSettings;
		private GameObject background;
		private GameObject symbolsCollection;

		public bool shouldDisableQuickSpin { get; set; }
		public bool shouldDisableStopSpin { get; set; }
		public Action<GameObject, Action<Screen>> addScreenToScreenLaunchingQueue { get; set; }

		public static ISideExperienceDisplayer Create(GameObject parent, MachineSettings machineSettings, GameObject background, GameObject symbolsCollection)
		{
			WildDragonSideExperienceDisplayer displayer = parent.AddComponent<WildDragonSideExperienceDisplayer>();
			displayer.machineSettings = machineSettings;
			displayer.background = background;
			displayer.symbolsCollection = symbolsCollection;
			return displayer;
		}

		public bool hasSideExperienceToDisplay(IWin win)
		{
			return win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE && ((ISideExperienceWin)win).getSideWinType() == SIDE_WIN_TYPE.WILD_DRAGON_WIN;
		}

		public void DisplaySideExperience(IWin win, bool isStopSpinPressed, Action<long> onWinEnd)
		{
			StartCoroutine(DisplayDragon((WildDragonSideExperienceWin)win, onWinEnd));
		}

		private IEnumerator DisplayDragon(WildDragonSideExperienceWin win, Action<long> onWinEnd)
		{
			GameObject dragon = UnityEngine.Object.Instantiate(ResourceManager.sharedManager.LoadPrefab(WILD_DRAGON_PREFAB, machineSettings.MACHINE_TAG));
			dragon.transform.parent = transform;
			if (symbolsCollection != null)
			{
				dragon.transform.position = symbolsCollection.transform.position;
			}
			if (background != null)
			{
				// In front of the background, behind nothing of the reels.
				dragon.transform.position = new Vector3(dragon.transform.position.x, dragon.transform.position.y, background.transform.position.z - 1f);
			}
			DragonReferenceHolder fires = dragon.GetComponent<DragonReferenceHolder>();
			// A teaser only breathes from the top; the real replacement from every side.
			fires.topFire.SetActive(true);
			fires.bottomFire.SetActive(win.ExperienceCompleted);
			fires.leftFire.SetActive(win.ExperienceCompleted);
			fires.rightFire.SetActive(win.ExperienceCompleted);
			yield return new WaitForSeconds(FIRE_DURATION);
			foreach (WildDragonSideExperienceSymbolData symbolData in win.getSymbolsData())
			{
				if (symbolData.symbol != null)
				{
					symbolData.symbol.setSymbol(OddsData.SYMBOLS.WILD, machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames(OddsData.SYMBOLS.WILD, WILD_DRAGON_ITEM), machineSettings.HEIGHT_CONFIGURATION);
					symbolData.symbol.setSymbol(machineSettings.HEIGHT_CONFIGURATION.getSymbolDimensionByItemId(WILD_DRAGON_ITEM));
				}
			}
			yield return new WaitForSeconds(REVEAL_DURATION);
			Destroy(dragon);
			onWinEnd(win.getWinAmount());
		}

		public void SetOnFreeSpinsUpdate(Action onFreeSpinsUpdate)
		{
		}

		public void SetOnDisplayWinGain(Action<long> onWinGain)
		{
		}

		public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult)
		{
		}

		public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult)
		{
		}

		public void DisplaySideExperienceOnSpinEnd()
		{
		}

		public void DisplayInitialState(ResultSet spinResult)
		{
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
}
