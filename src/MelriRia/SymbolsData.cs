/*
 * Serializable configuration containers for symbols, reels, effects and side features, plus a few
 * lookups over that data. SymbolsStopDefinitions answers per-symbol stop questions by searching
 * its list for the first entry with a matching symbol, and it lazily loads and caches two particle
 * prefabs. HeightConfiguration holds size records for every symbol and keeps a dictionary of them
 * keyed by item identifier. It rebuilds that dictionary in its constructor, setHasJackpot,
 * setMachineType and Refreash, so changes to which entries exist (hasMysteryBox, addedSymbols, a
 * replaced record) only show in lookups after one of those calls. The remaining classes and
 * structs are mostly plain default-valued data read elsewhere.
 */
using UnityEngine;
using System.Collections.Generic;
using System.ComponentModel;
using System;

namespace MelriRia
{
	/// <summary>
	/// Lookups use List.Find, so if two entries share a symbol only the first is ever used. The two
	/// private prefab caches are not public, so Unity does not serialize them and they start null
	/// in every loaded instance.
	/// </summary>
	[Serializable]
	public class SymbolsStopDefinitions
	{
		/// <summary>
		/// Filled on the first BONUS request and returned on every later call, even if a later call
		/// passes a different resourceRequestTag.
		/// </summary>
		private GameObject bonus_stopped_particle_prefab;
		private GameObject scatter_stopped_particle_prefab;

		public List<SymbolStopDefinition> symbolsList = new List<SymbolStopDefinition>();
		public SymbolsStopDefinitions()
		{
			

		}
		/// <summary>
		/// Builds a sound resource name from the lowercased symbol name and a count capped at the
		/// entry's numberOfStopSounds. For example, SCATTER with stopCount 5 and numberOfStopSounds
		/// 3 gives Min(5,3)=3 and loads "SND_scatter3Stopped", while stopCount 2 loads
		/// "SND_scatter2Stopped". A zero or negative stopCount is not clamped from below and goes
		/// into the name as is. Returns null after logging when the list has no entry for the
		/// symbol.
		/// </summary>
		public AudioClip GetSymbolStoppedSound(OddsData.SYMBOLS symbol, int stopCount, string resourceRequestTag){

			var found_symbol = symbolsList.Find(x => x.symbol == symbol);
			if(found_symbol == null)
			{
				LogManager.sharedManager.LogError("istStopDefinitions doesn't have an entry with a symbol : " + symbol );
				return null;
			}
			int max_number_of_sounds = Mathf.Min (stopCount, found_symbol.numberOfStopSounds);

			string prefab_name = string.Format("SND_{0}{1}Stopped",symbol.ToString().ToLower(), max_number_of_sounds.ToString());

			return ResourceManager.sharedManager.LoadSound (prefab_name, resourceRequestTag);
		}

		/// <summary>
		/// The result depends only on whether the symbol is BONUS or SCATTER. A missing list entry
		/// is logged but does not stop the lookup, and hasParticleEffect is not consulted here.
		/// </summary>
		public GameObject GetSymbolParticleEffect(OddsData.SYMBOLS symbol, string resourceRequestTag){


			var found_symbol = symbolsList.Find(x => x.symbol == symbol);
			if(found_symbol == null)
			{
				LogManager.sharedManager.LogError("istStopDefinitions doesn't have an entry with a symbol : " + symbol );
			}


			if(symbol.Equals(OddsData.SYMBOLS.BONUS)){

				// If LoadPrefab returns null the cache stays null, so the load is attempted again
				// on the next call.
				if(bonus_stopped_particle_prefab == null)
				{
					bonus_stopped_particle_prefab = ResourceManager.sharedManager.LoadPrefab("PFX_BonusStoppedParticle",resourceRequestTag);
				}
				return bonus_stopped_particle_prefab;
			}
			else if(symbol.Equals(OddsData.SYMBOLS.SCATTER))
			{
				if(scatter_stopped_particle_prefab == null)
				{
					scatter_stopped_particle_prefab = ResourceManager.sharedManager.LoadPrefab("PFX_GoldCoinBurstSmall",resourceRequestTag);
				}

				return scatter_stopped_particle_prefab;
			}
			else
			{
				// Every symbol other than BONUS and SCATTER ends here with a warning and a null
				// result.
				LogManager.sharedManager.LogWarnning("This symbol doesn't have attached a particle effect");
			}
			return null;

		}


		/// <summary>
		/// Returns false both when the entry says so and when no entry exists, so callers cannot
		/// tell the two apart.
		/// </summary>
		public bool SymbolHasStoppedSound(OddsData.SYMBOLS symbol){

			var found_symbol = symbolsList.Find(x => x.symbol == symbol);
			if(found_symbol != null){
				return found_symbol.hasSymbolStoppedSound;
			}
			return 	false;

		}
		public bool SymbolHasStoppedParticle(OddsData.SYMBOLS symbol){

			var found_symbol = symbolsList.Find(x => x.symbol == symbol);
			if(found_symbol != null){
				return found_symbol.hasParticleEffect;
			}
			return 	false;
			
		}

		/// <summary>
		/// Returns 0 for a symbol with no entry; entries created with defaults report 3.
		/// </summary>
		public int  GetRequiredNumOfAppearanceToWin(OddsData.SYMBOLS symbol){

			var found_symbol = symbolsList.Find(x => x.symbol == symbol);
			if(found_symbol != null){
				return found_symbol.numOfAppearanceToWin;
			}

			return 0;

		}


	}	


	/// <summary>
	/// Per-item sprite name lists; plain data with no behaviour here.
	/// </summary>
	[Serializable]
	public class SymbolSpriteNames
	{
		public string itemIdentifier;
		public OddsData.SYMBOLS symbol;
		public List<string> spriteNames;
		public List<string> tallSpriteNames;
		public bool hasSpriteAnimation;
	}


	[Serializable]
	public class SymbolGeneratedGraphicPrefabNames
	{
		public string itemIdentifier;
		public List<string> GeneratedSymbolPrefabGraphicNames;
	}

	/// <summary>
	/// One stop record per symbol; these defaults apply to entries created in code or added fresh
	/// in the inspector.
	/// </summary>
	[Serializable]
	public class SymbolStopDefinition
	{
		public OddsData.SYMBOLS symbol;
		public bool hasSymbolStoppedSound;
		public bool hasParticleEffect;
		public int numberOfStopSounds = 3;
		public float intervalBetweenSound = 0.35f;
		public int numOfAppearanceToWin = 3;
	}


	/// <summary>
	/// Size records for every symbol type on a machine, plus the dictionary that decides which of
	/// them are active. Jackpot, scatter/bonus and mystery box records are included only under
	/// their conditions, while wild and regular records are always included.
	/// </summary>
	[Serializable]
	public class HeightConfiguration
	{
		public bool useTallWilds = false;
		/// <summary>
		/// Private and set only through the setters below, each of which rebuilds the dictionary;
		/// Unity does not serialize these two fields.
		/// </summary>
		private MachineType machineType;
		private bool hasJackpot;
		/// <summary>
		/// Public, but changing it takes effect in lookups only after Refreash or another rebuild.
		/// </summary>
		public bool hasMysteryBox = false;

		/// <summary>
		/// Index i of this array becomes index i of the array returned by getSizesInArray.
		/// </summary>
		public SymbolDimensions[] regularSymbols = new SymbolDimensions[8] 
		{
			new SymbolDimensions("Symbol0Configuration",1,1,OddsData.SYMBOLS.NORMAL_1),
			new SymbolDimensions("Symbol1Configuration",1,1,OddsData.SYMBOLS.NORMAL_2),
			new SymbolDimensions("Symbol2Configuration",1,1,OddsData.SYMBOLS.NORMAL_3),
			new SymbolDimensions("Symbol3Configuration",1,1,OddsData.SYMBOLS.NORMAL_4),
			new SymbolDimensions("Symbol4Configuration",1,1,OddsData.SYMBOLS.NORMAL_5),
			new SymbolDimensions("Symbol5Configuration",1,1,OddsData.SYMBOLS.NORMAL_6),
			new SymbolDimensions("Symbol6Configuration",1,1,OddsData.SYMBOLS.NORMAL_7),
			new SymbolDimensions("Symbol7Configuration",1,1,OddsData.SYMBOLS.NORMAL_8)
		};


		public SymbolDimensions wildDimensions = new SymbolDimensions ("Wild_identifier",1,1, OddsData.SYMBOLS.WILD);
		public List<SymbolDimensions> addedSymbols = new List<SymbolDimensions>();
		/// <summary>
		/// Used only when setMysteryBoxSprite loads its prefab; setting it does not rebuild
		/// anything.
		/// </summary>
		private string resourceTag = string.Empty;

		public SymbolDimensions scatterDimensions 	= new SymbolDimensions ("ScatterSymbolConfiguration",1,1, OddsData.SYMBOLS.SCATTER);
		private SymbolDimensions bonusDimensions 	= new SymbolDimensions ("BonusSymbolConfiguration",1,1, OddsData.SYMBOLS.BONUS);

		private SymbolDimensions jackpotDimensions 	= new SymbolDimensions ("JackpotSymbolConfiguration",1,1, OddsData.SYMBOLS.JACKPOT);

		private SymbolDimensions mysteryBoxtDimensions 	= new SymbolDimensions ("MysteryBoxSymbolConfiguration",1,1,OddsData.SYMBOLS.MYSTERY_BOX);

		/// <summary>
		/// Holds references to the same SymbolDimensions objects as the fields above, so editing a
		/// height on an existing record is seen at once. Each rebuild replaces the dictionary with
		/// a new instance.
		/// </summary>
		private Dictionary<string, SymbolDimensions> symbolDimensionDictionary = new Dictionary<string, SymbolDimensions> ();


		/// <summary>
		/// Builds the initial dictionary with hasJackpot false and machineType at its default
		/// value.
		/// </summary>
		public HeightConfiguration(){
			populateSymbolDimensionDictionary ();
		}

		public void setHasJackpot(bool hasJackpot){
			this.hasJackpot = hasJackpot;
			populateSymbolDimensionDictionary ();
		}

		public void setMachineType(MachineType machineType){
			this.machineType = machineType;
			populateSymbolDimensionDictionary ();
		}
		public void setResourceTag(string resourceTag){
			this.resourceTag = resourceTag;
		}

		/// <summary>
		/// Refreash the dictionary after you change the sizes of the symbols
		/// </summary>
		public void Refreash(){
			// Needed when records are added, replaced or switched on; in-place height edits on
			// existing records are already visible through the shared references.
			populateSymbolDimensionDictionary();
		}


		/// <summary>
		/// Checks if the item ID exists.
		/// </summary>
		/// <returns><c>true</c>, if item I d was hased, <c>false</c> otherwise.</returns>
		/// <param name="itemID">Item I.</param>
		public bool hasItemID(string itemID){
			if (symbolDimensionDictionary.ContainsKey (itemID)) {
				return true;
			}
			return false;
		}


		/// <summary>
		/// check if all the regular symbols are taller than one
		/// </summary>
		/// <returns><c>true</c> if is stacked symbols the specified reels; otherwise, <c>false</c>.</returns>
		public bool isStackedSymbols(){
			// True only if every regular symbol is taller than one. Wild, scatter, bonus, jackpot
			// and added symbols are not checked.
			bool stacked = true;
			foreach (SymbolDimensions regularSymbol in regularSymbols) {
				if (regularSymbol.height <= 1) {
					stacked = false;
				}
			}
			return stacked;
		}

		/// <summary>
		/// Makes the sure size is positive.
		/// </summary>
		public void makeSureSizeIsPositive(){
			// Raises any height below 1 to 1 on the regular and wild records only; scatter, bonus,
			// jackpot, mystery box and added records are left alone. The records are modified in
			// place, so the dictionary sees the new heights without a rebuild.
			for (int i = 0; i < regularSymbols.Length; i++) {
			regularSymbols [i].height = Mathf.Max (1, regularSymbols [i].height);
			}
			wildDimensions.height = Mathf.Max (1, wildDimensions.height);
		}

		/// <summary>
		/// Gets the sizes in array.
		/// </summary>
		/// <returns>The sizes in array.</returns>
		public int[] getSizesInArray(){
			// A fixed 12-slot array: slots 0-7 take the regular heights in array order, then the
			// SCATTER, BONUS and WILD slots are written at their enum values and slot 11 takes the
			// jackpot height. Slots not written stay 0, and mystery box and added symbols are not
			// represented. A regularSymbols array longer than 12 would throw
			// IndexOutOfRangeException.
			int[] sizes = new int[12];
			for (int i = 0; i < regularSymbols.Length; i++) {
				sizes[i] = regularSymbols[i].height;
			}

			sizes [(int)OddsData.SYMBOLS.SCATTER] = scatterDimensions.height;
			sizes [(int)OddsData.SYMBOLS.BONUS] = bonusDimensions.height;
			sizes [(int)OddsData.SYMBOLS.WILD] = wildDimensions.height;
		    sizes [11] = jackpotDimensions.height;

			return sizes;
		}

		/// <summary>
		/// True as soon as any regular or wild record is taller than one without isStack. For
		/// example, a wild of height 3 with isStack false returns true even if every regular symbol
		/// has height 1.
		/// </summary>
		public bool hasTallNotStack(){
			for (int i = 0; i < regularSymbols.Length; i++) {
				if(1 < regularSymbols[i].height && !regularSymbols[i].isStack){
					return true;
				}
			}
			if(1 < wildDimensions.height && !wildDimensions.isStack){
				return true;
			}

			return false;
		}
		/// <summary>
		/// Insertion order is jackpot (if enabled), scatter and bonus (unless CLASSIC), mystery box
		/// (if enabled), wild, added symbols, then regular symbols. An added symbol whose
		/// identifier is already present is logged and skipped. Regular identifiers go in with Add
		/// unchecked, so a key already present raises ArgumentException. The disabled optional
		/// records still exist in their fields and only drop out of lookups.
		/// </summary>
		private void populateSymbolDimensionDictionary(){
			symbolDimensionDictionary = new Dictionary<string, SymbolDimensions> ();
			
			if(hasJackpot){
				symbolDimensionDictionary.Add(jackpotDimensions.itemIdentifier,jackpotDimensions);	
			}
			
			if(machineType != MachineType.CLASSIC){
				symbolDimensionDictionary.Add(scatterDimensions.itemIdentifier,scatterDimensions);	
				symbolDimensionDictionary.Add(bonusDimensions.itemIdentifier,bonusDimensions);	
			}

			if(hasMysteryBox){
				symbolDimensionDictionary.Add(mysteryBoxtDimensions.itemIdentifier,mysteryBoxtDimensions);	
			}
			
			symbolDimensionDictionary.Add(wildDimensions.itemIdentifier,wildDimensions);	
			if (addedSymbols != null) 
			{
				foreach (SymbolDimensions addedSymbol in addedSymbols) 
				{
					if (symbolDimensionDictionary.ContainsKey (addedSymbol.itemIdentifier)) 
					{
						Debug.LogError ("Symbol already added? " + addedSymbol.itemIdentifier);
						continue;
					}

					symbolDimensionDictionary.Add (addedSymbol.itemIdentifier, addedSymbol);	
				}
			}

			foreach (SymbolDimensions regularSymbol in regularSymbols) {
				symbolDimensionDictionary.Add(regularSymbol.itemIdentifier,regularSymbol);	
			}
		}
		/// <summary>
		/// Gets the symbol dimensions list.
		/// </summary>
		/// <returns>The symbol dimensions list.</returns>
		public Dictionary<string, SymbolDimensions> getFullSymbolDimensionList(){
			// Returns the live dictionary, not a copy, so changes made by the caller alter this
			// object's lookups until the next rebuild replaces it.
			return symbolDimensionDictionary;
		}

		/// <summary>
		/// Gets the symbol dimension by item identifier.
		/// </summary>
		/// <returns>The symbol dimension by item identifier.</returns>
		/// <param name="itemId">Item identifier.</param>
		public SymbolDimensions getSymbolDimensionByItemId(string itemId){
			// Returns null for an identifier not in the current dictionary, including records
			// switched off by hasJackpot, machineType or hasMysteryBox.
			if (symbolDimensionDictionary.ContainsKey (itemId)) {
				return symbolDimensionDictionary[itemId];
			}
			return null;
		}

		/// <summary>
		/// Gets the default item identifier for type.
		/// Return null if the specified type is not exist.
		/// </summary>
		/// <returns>The default itemIdentifier for type.</returns>
		/// <param name="type">Type.</param>
		public string getDefaultIdentifierForType(OddsData.SYMBOLS type){
			// Returns the identifier of the first matching record met while enumerating the
			// dictionary values. When several records share a type, such as an added symbol with
			// WILD, the one returned depends on that enumeration.
			foreach (SymbolDimensions obj in this.getFullSymbolDimensionList().Values) {
				if (obj.symbolIdentifier == type){
					return obj.itemIdentifier;
				}
			}
			return null;
		}

		/// <summary>
		/// Considers only records currently in the dictionary. For example, a jackpot of height 4
		/// is ignored while hasJackpot is false. Returns 0 only if the dictionary is empty.
		/// </summary>
		public int getMaxSymbolHeight(){
			int maxHeight = 0;
			foreach (SymbolDimensions obj in this.getFullSymbolDimensionList().Values) {
				if (maxHeight < obj.height) {
					maxHeight = obj.height;
				}
			}
			return maxHeight;
		}

		/// <summary>
		/// Sets the mystery box sprite.
		/// </summary>
		/// <param name="sprite">Sprite.</param>
		/// <param name="spriteName">Sprite name.</param>
		public void setMysteryBoxSprite(tk2dSprite sprite, string spriteName){

			// Loads the sprite collection from the "MysteryboxSprite" prefab with resourceTag on
			// first use and caches it. If the load fails, the cache stays null, the error below is
			// logged, and the next call tries again.
			if(mysteryBoxSpriteCollectionData == null){
				var go = ResourceManager.sharedManager.LoadPrefab("MysteryboxSprite", resourceTag);
				if(go != null){
					mysteryBoxSpriteCollectionData = go.GetComponent<tk2dSprite>().Collection;
				}

			}
			if(mysteryBoxSpriteCollectionData != null){
				sprite.SetSprite (mysteryBoxSpriteCollectionData,spriteName);
			}
			else{
				LogManager.instance.LogError("The Mystery box prefab is not loaded");	
			}

		}

		/// <summary>
		/// Cache for setMysteryBoxSprite; it is private, so Unity does not serialize it.
		/// </summary>
		private tk2dSpriteCollectionData mysteryBoxSpriteCollectionData = null;
	}
		
	/// <summary>
	/// Size and placement record for one symbol, keyed in HeightConfiguration by itemIdentifier.
	/// </summary>
	[Serializable]
	public class SymbolDimensions
	{
		public string itemIdentifier;
		public OddsData.SYMBOLS symbolIdentifier;
		public bool isStack;
		public int height = 1;
		public int width = 1;
		public int odds = 1;
		/// <summary>
		/// DefaultValue is only component-model metadata and does not set the field; the list
		/// starts empty through its initializer.
		/// </summary>
		[DefaultValue(0)]
		public List<int> addedStackedSymbols = new List<int>();
		[DefaultValue(0)]
		public List<int> specificReelsList = new List<int>();

		public SymbolDimensions(){}

		/// <summary>
		/// Copies every field and gives the copy new lists, so editing the copy's
		/// addedStackedSymbols or specificReelsList does not change the source. Throws if either
		/// source list is null.
		/// </summary>
		public SymbolDimensions (SymbolDimensions otherSymbolDimensions) {
			initSymbolDimensions (otherSymbolDimensions.itemIdentifier, otherSymbolDimensions.width, otherSymbolDimensions.height, otherSymbolDimensions.symbolIdentifier);
			odds = otherSymbolDimensions.odds;
			isStack = otherSymbolDimensions.isStack;
			addedStackedSymbols = new List<int>(otherSymbolDimensions.addedStackedSymbols);
			specificReelsList = new List<int>(otherSymbolDimensions.specificReelsList);
		}

		public SymbolDimensions (string itemIdentifier, int width, int height, OddsData.SYMBOLS symbolIdentifier) {
			initSymbolDimensions (itemIdentifier, width, height, symbolIdentifier);
		}
		private void initSymbolDimensions(string itemIdentifier, int width, int height, OddsData.SYMBOLS symbolIdentifier){
			this.itemIdentifier = itemIdentifier;
			this.symbolIdentifier = symbolIdentifier;
			this.height = height;
			this.width = width;
		}

		/// <summary>
		/// True when at least one reel index is listed; throws if specificReelsList has been set to
		/// null.
		/// </summary>
		public bool isLimitedToSpecificReels {
			get {
				return specificReelsList.Count > 0;
			}
		}
	}


	/// <summary>
	/// Flags and timings for win presentation; no logic of its own.
	/// </summary>
	[Serializable]
	public class SpecialEffectsConfiguration
	{
		public bool animateSymbolsOnWin = false;
		public bool symbolsSpriteAnimationOnWin = false; 

		public bool hasExperienceGainAnimation = false;
		public bool showLineWinAmount = false;
		public bool animateSymbolsBeforeLines = false;
		public bool animateWinLinesTwice = false;
		public bool quickAutoSpinLineShow = false;
		public bool drawWinningSquaresBySymbolBounds = false;
		public bool scatterTorches = true;
		public float distanceBetweenLineWins = 2.5f;
		public ReelAnimationSettings reelAnimationSettings = new ReelAnimationSettings();
	}

	/// <summary>
	/// Tween timings used when reels shake on stop; inert while shakeReelsOnStop is false.
	/// </summary>
	[Serializable]
	public class ShakeReelsOnStopConfiguration
	{
		public bool shakeReelsOnStop = false;
		public float downTweenDuration = 0.05f;
		public float downTweenSymbolLength = 0.05f;
		public float upTweenDuration = 0.05f;
		public float upTweenSymbolLength = 0.02f;
	}

	[Serializable]
	public class ReelAnimationSettings
	{
		public ShakeReelsOnStopConfiguration shakeReelsConfiguration = new ShakeReelsOnStopConfiguration();
		public float reelStopTweenPositionDownDuration = 0.1f;
		public float reelStopTweenPositionUpDuration = 0.22f;
		public float tweenDownSymbolLength = 0.5f;
		public float tweenUpSymbolLength = 0.5f;
	}

	/// <summary>
	/// Bonus value range with defaults 75 and 625; nothing here checks that min is not above max.
	/// </summary>
	[Serializable]
	public class BonusConfiguration
	{
		public bool fixedOptionBonus = false;
		public FixedOptionBonusType fixedOptionBonusType;
		public bool hasBonus = true;
		public int minBonusValue = 75;
		public int maxBonusValue = 625;
	}
		
	[Serializable]
	public class CascadeAnimationSettings
	{
		public float delayPerColumn = 0f;
		public float delayPerRow = 0.2f;
		public int numberOfCascadeHitSounds = 1;
	}
		
	/// <summary>
	/// Retrigger limits and summary screen names for the scatter feature; plain data.
	/// </summary>
	[Serializable]
	public class ScatterConfiguration
	{
		public bool hasRetrigger = false;
		public int maxRetriggers = 0;
		public int freeSpinsRetrigger = 0;
		public bool hasScatterSummaryScreen = false;
		public string scatterScreenName = "ScatterSummaryScreen";
		public string scatterSceneName = "ScatterSummaryScene";
		public float showDelay = 2.0f;
	}

	/// <summary>
	/// Defaults to reel indices 0 through 4 and a threshold of 2 scatters.
	/// </summary>
	[Serializable]
	public class ScatterBuildupConfiguration
	{
		public List<int> reelsToShowScatterBuildupOn = new List<int>(){0,1,2,3,4};
		public int scattersNeededForBuildup = 2;
	}

	/// <summary>
	/// All three tiers default to the same prefab and sound names until overridden.
	/// </summary>
	[Serializable]
	public class WinScreensDefinitions
	{
		public WinScreenPrefabNames bigWinScreen = new WinScreenPrefabNames()
		{
			mainPrefab = "BigWinScreen",
			soundPrefab = "BigWinScreenSounds"
		};

		public WinScreenPrefabNames megaWinScreen = new WinScreenPrefabNames()
		{
			mainPrefab = "BigWinScreen",
			soundPrefab = "BigWinScreenSounds"
		};

		public WinScreenPrefabNames ultraWinScreen = new WinScreenPrefabNames()
		{
			mainPrefab = "BigWinScreen",
			soundPrefab = "BigWinScreenSounds"
		};
	}



	#region ExperiencesStructs

	/// <summary>
	/// The public underscore fields are the editable, serialized values; the read-only properties
	/// expose them through IFlyingSackOdds.
	/// </summary>
	[Serializable]
	public class FlyingSackOdds : IFlyingSackOdds
	{
		public int _DEFAULT_ODDS_FLYING_SACK = 120;
		public int _DEFAULT_SPINS_BETWEEEN_FLYING_SACK = 40;
		public int _DEFAULT_FLYING_SACK_MIN_WIN = 4;
		public int _DEFAULT_FLYING_SACK_MAX_WIN = 8;

		public int _DEFAULT_ODDS_DIAMOND = 1200;
		public int _DEFAULT_SPINS_BETWEEEN_DIAMOND = 40;
		public int _DEFAULT_DIAMOND_MIN_WIN = 30;
		public int _DEFAULT_DIAMOND_MAX_WIN = 60;
		public int DEFAULT_ODDS_FLYING_SACK{ get { return _DEFAULT_ODDS_FLYING_SACK;} }
		public int DEFAULT_SPINS_BETWEEEN_FLYING_SACK{ get{ return _DEFAULT_SPINS_BETWEEEN_FLYING_SACK;} }
		public int DEFAULT_FLYING_SACK_MIN_WIN{ get{ return _DEFAULT_FLYING_SACK_MIN_WIN;} }
		public int DEFAULT_FLYING_SACK_MAX_WIN{ get{ return _DEFAULT_FLYING_SACK_MAX_WIN;} }
		public int DEFAULT_ODDS_DIAMOND{ get{ return _DEFAULT_ODDS_DIAMOND;} }
		public int DEFAULT_SPINS_BETWEEEN_DIAMOND{ get{ return _DEFAULT_SPINS_BETWEEEN_DIAMOND;} }
		public int DEFAULT_DIAMOND_MIN_WIN{ get{ return _DEFAULT_DIAMOND_MIN_WIN;} }
		public int DEFAULT_DIAMOND_MAX_WIN{ get{ return _DEFAULT_DIAMOND_MAX_WIN;} }
	}

	/// <summary>
	/// Feature toggles with the configuration each feature reads; every nested object is created
	/// with its defaults, so none is null on a fresh instance. featureReels is the exception: it
	/// has no initializer and stays null until set or deserialized.
	/// </summary>
	[Serializable]
	public class SideExperiencesConfiguration
	{
		public bool hasJumpingWildsExperience = false;

		public bool hasPuzzleSideExperience = false;
		public bool hasWildDragonSideExperience = false;
		public bool hasSymbolSideBarSideExperience = false;
		public bool hasCoinRain = false;
		public bool hasMatchAnySideExperience = false;
		public bool hasSymbolsRewardFreeSpinsExperience = false;
		public bool hasWildMultiplierSideExperience = false;
		public bool hasSymbolsToWildSideExperience = false;
		public bool hasGenieSideExperience = false;
		public bool hasFreeSpinsConstReelChangeSideExprerience = false;
		public bool hasSelectConstReelSideExprerience = false;
		public bool hasAllWaysWildSideExperience = false;
		public bool hasStickySymbolsSideExperience = false;
		public bool hasSymbolSwappingSideExperience = false;
		public bool hasRespinSideExperience = false;
		public bool hasSymbolOddsScatterChangeSideExperience = false;
		public bool hasFreeSpinsNumberGeneratorSideExperience = false;
		public bool hasOnReelsWildSideExperience = false;
		public bool hasPandaRaceSideExperience = false;
		public bool hasWildPathSideExperience = false;
		public FeatureReels[] featureReels;
        public bool hasEnforceReelStateExperience = false;

        public ExpandedWildsConfiguration expandedWildsConfiguration = new ExpandedWildsConfiguration();
		public ConsecutiveWinsSideExperienceConfiguration consecutiveWinsSideExperienceConfiguration = new ConsecutiveWinsSideExperienceConfiguration();
		public AdditionalFreeSpinsFromSymbolConfiguration additionalFreeSpinsFromSymbolConfiguration = new AdditionalFreeSpinsFromSymbolConfiguration();
        public List<string> puzzleAtlases = new List<string>();
		public List<string> sideBarSymbolToCollect = new List<string>();
		public List<string> stickySymbolsToStick = new List<string>();
		public bool enableStickyParticleOnReelStop = true;
		public bool runStickyOnScatters = true;
		public bool stickyOnFirstScatterSpin = true;
		/// <summary>
		/// Stored as a fraction, here about one in three.
		/// </summary>
		public float symbolSwappingOdds = 0.3334f;
		public SymbolSwappingConfiguration symbolSwappingConfiguration = new SymbolSwappingConfiguration();
		/// <summary>
		/// Three weights, 5, 3 and 2, summing to 10.
		/// </summary>
		public int[] oddsPerNumOfSymbolsToSwap = {5, 3, 2};
		public float respinExperienceOdds = 0.00667f;
		public float respinSecondarySymbolOdds = 0.25f;
		/// <summary>
		/// Eight weights with all of the weight on the last index, so a weighted pick from this
		/// default can only return index 7.
		/// </summary>
		public int[] numberOfRespinsWeights = new int[8] { 0, 0, 0, 0, 0, 0, 0, 1 };
		public string respinSymbolForLeftColumn = string.Empty;
		public string respinSymbolToTurnTo = string.Empty;
		public float matchAnyLoseOdds = 0.29f;
		public float matchAnyWildOdds = 0.1f;
		public float matchAnyGenieOdds = 0.00769f;
		public int matchAnyGenieCooldown = 65;
		public bool matchAnyIsWildActive = true;
		/// <summary>
		/// Six weights summing to 100.
		/// </summary>
		public int[] matchAnyWildsWeights = {40, 25, 15, 10, 7, 3};
		public string wildPathSpecialSymbol = string.Empty;
		public SymbolSideBarConfiguration symbolSideBarConfiguration = new SymbolSideBarConfiguration();
		public SymbolOddsScatterChangeValues symbolOddsScatterChangeValues = new SymbolOddsScatterChangeValues (new int[]{2,5,7,9,12,14,16,20}, 1000);
		public FreeSpinNumberGeneratorValues freeSpinNumberGeneratorValues = new FreeSpinNumberGeneratorValues (new int[]{9,8,7,6,5,4,3,2,1}, new int[]{1,2,3,4,5,6,7,8,9});
		/// <summary>
		/// The arguments are written as fractions; for example, 125/100000f evaluates to 0.00125.
		/// </summary>
		public WildDragonValues wildDragonValues = new WildDragonValues (true, 55/100f, 55/100f, 0/100f, 125/100000f, 125/100000f);
		public JumpingWildsSideExperienceConfiguration jumpingWildsSideExperienceConfiguration = new JumpingWildsSideExperienceConfiguration ();
		public WildMultiplierSideExperienceConfiguration wildMultiplierSideExperienceConfiguration = new WildMultiplierSideExperienceConfiguration ();
		public SymbolsToWildConfiguration symbolsToWildConfiguration = new SymbolsToWildConfiguration ();
		public AllWaysWildConfiguration allWaysWildConfiguration = new AllWaysWildConfiguration ();
		public SymbolsRewardFreeSpinsConfiguration symbolsRewardFreeSpinsConfiguration = new SymbolsRewardFreeSpinsConfiguration ();
        public EnforceReelStateConfiguration enforceReelStateConfiguration = new EnforceReelStateConfiguration();
        public BlankSymbolPaddingConfiguration blankSymbolPaddingConfiguration = new BlankSymbolPaddingConfiguration();
        public SelectConstReelValues selectConstReelValues = new SelectConstReelValues (new int[]{3,6,9,12}, new string[] { "ReelUnblockable", "ReelGlowing", "ReelInteractive", "ReelShiny" }, new string[]{ "86811CreditsA" }, new string[]{ "ReelBannerSilver", "ReelBannerGold", "ReelJumbotron", "ReelBonusCrest" });
	}

	/// <summary>
	/// Plain settings for rewarding free spins; the arrays have no initializer and stay null until
	/// assigned.
	/// </summary>
	[Serializable]
	public class SymbolsRewardFreeSpinsConfiguration{
		public bool limitToFreeSpins = false;
		public string[] targetSymbols;
		public int targetAmount;
		public int freespinsReward;
	}

	/// <summary>
	/// Defaults to the same identifier for five positions; the scatter variant has no default and
	/// is null until assigned.
	/// </summary>
	[Serializable]
	public class AllWaysWildConfiguration{
		public string[] itemIdentifiersForReel = {"WildSymbolConfiguration","WildSymbolConfiguration","WildSymbolConfiguration","WildSymbolConfiguration","WildSymbolConfiguration"};
		public string[] itemIdentifiersForReelScatter;
		public bool onlyInScatter = false;
	}

	[Serializable]
	public class SymbolsToWildConfiguration{
		public bool uniformSwapping = false;
		public WeightedSymbol[] weightedSymbols;
	}

	[Serializable]
	public class WildMultiplierSideExperienceConfiguration{
		public bool sharedMultiplier = false;
		public bool hasSpecialSprite = false;
		public WeightedValue[] multiplierValues;
		public bool onlyInScatter = true;
	}


	[Serializable]
	public class JumpingWildsSideExperienceConfiguration{
		public WeightedValue[] amountDefault;
		public WeightedValue[] amountInScatter;
	}

	/// <summary>
	/// A struct, so assigning it copies its fields, but the odds array inside is still a shared
	/// reference between copies.
	/// </summary>
	[Serializable]
	public struct SymbolOddsScatterChangeValues{
		
		[SerializeField]
		private int[] _OddsPerSymbols;

		[SerializeField]
		private float _OddsIncreaseForChosenSymbol;

		/// <summary>
		/// The parameters share the field names, which is why the assignments need this.
		/// </summary>
		public SymbolOddsScatterChangeValues(int[] _OddsPerSymbols, float _OddsIncreaseForChosenSymbol)
		{
			this._OddsPerSymbols = _OddsPerSymbols;
			this._OddsIncreaseForChosenSymbol = _OddsIncreaseForChosenSymbol;
		}

		public int[] OddsPerSymbols{ get{ return _OddsPerSymbols; } set{ _OddsPerSymbols = value; } }

		public float OddsIncreaseForChosenSymbol{ get{ return _OddsIncreaseForChosenSymbol; } set{ _OddsIncreaseForChosenSymbol = value; } }
	}



	/// <summary>
	/// A struct holding four array references; copies of the struct still share the same arrays.
	/// </summary>
	[Serializable]
	public struct SelectConstReelValues{

		[SerializeField]
		private int[] _ThresholdsToChangeReelTag;

		[SerializeField]
		private string[] _ReelTags;

		[SerializeField]
		private string[] _ItemsToCollectNames;

		[SerializeField]
		private string[] _ItemsToAnimateEndOfFreeSpinNames;


		public SelectConstReelValues(int[] _ThresholdsToChangeReelTag, string[] _ReelTags, string[] _ItemsToCollectNames, string[] _ItemsToAnimateEndOfFreeSpinNames)
		{
			this._ThresholdsToChangeReelTag = _ThresholdsToChangeReelTag;
			this._ReelTags = _ReelTags;
			this._ItemsToAnimateEndOfFreeSpinNames = _ItemsToAnimateEndOfFreeSpinNames;
			this._ItemsToCollectNames = _ItemsToCollectNames;
		}

		public int[] ThresholdsToChangeReelTag{ get{ return _ThresholdsToChangeReelTag; } set{ _ThresholdsToChangeReelTag = value; } }

		public string[] ReelTags{ get{ return _ReelTags; } set{ _ReelTags = value; } }

		public string[] ItemsToCollectNames{ get{ return _ItemsToCollectNames; } set{ _ItemsToCollectNames = value; } }

		public string[] ItemsToAnimateEndOfFreeSpinNames{ get{ return _ItemsToAnimateEndOfFreeSpinNames; } set{ _ItemsToAnimateEndOfFreeSpinNames = value; } }

	}


	/// <summary>
	/// swappingRespinType has no initializer and takes the enum's default value.
	/// </summary>
	[Serializable]
	public class SymbolSwappingConfiguration{
		public e_swappingMethod swappingScatterType = e_swappingMethod.NON_UNIFORM;
		public e_swappingMethod swappingNormalType = e_swappingMethod.NON_UNIFORM;
		public e_swappingMethod swappingRespinType;
		public string singularSymbolToChange;
		public string[] symbolsToExcludeFromSingularTransition;
	}


	/// <summary>
	/// A struct, so copies share the same two arrays; the default instance passes two nine-element
	/// arrays.
	/// </summary>
	[Serializable]
	public struct FreeSpinNumberGeneratorValues{

		[SerializeField]
		private int[] _OddsPerNumber;

		[SerializeField]
		private int[] _Numbers;

		public FreeSpinNumberGeneratorValues(int[] _OddsPerNumber, int[] _Numbers)
		{
			this._OddsPerNumber = _OddsPerNumber;
			this._Numbers = _Numbers;
		}

		public int[] OddsPerNumber{ get{ return _OddsPerNumber; } set{ _OddsPerNumber = value; } }
		public int[] Numbers{ get{ return _Numbers; } set{ _Numbers = value; } }
	}


	#endregion






}
