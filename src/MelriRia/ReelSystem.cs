/*
 * Builds the spinning strips of a slot machine's reels from pooled Symbol objects. Construct
 * collects the Reel components under the root, sizes a shared SymbolsPool, gives pool and settings
 * to each reel, sorts reels by reelNumber and registers side-experience reel systems. showSymbols
 * or loadSymbols must store a SymbolsArray before populateAllStrips. That method asks each reel
 * for its populated count plus any scatter-buildup extension and calls populateStrip, which lays
 * out a SymbolDimensions strip through populateLogicStrip and spawns symbols above and below the
 * current result. scatterBuildupStartingReel is shared state that each pass resets.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MelriRia
{
	public class ReelSystem : MonoBehaviour
	{
		/// <summary>
		/// Result symbols with this identifier are counted as scatters when deciding how far a
		/// scatter buildup stretches the strips.
		/// </summary>
		private const int scatterSymbolIdentifier = 8;

		private MachineTableDimensions m_machineTableDimensions;
		public List<Reel> reelsList = new List<Reel>();
		public static readonly int symbolsGeneratedPerFrame = 1;
		private MachineType m_machineType;
		private bool m_hasJackpot;
		/// <summary>
		/// Extra strip symbols per reel of distance from the triggering reel. Construct replaces
		/// this 12 with scatterAnticipationLength.
		/// </summary>
		private int m_scatterResultAdditionalSymbols = 12;
		private string m_machineTag;
		private SymbolsPool symbolsPool;
		private List<int> m_symbolOddsList;
		private List<ISideExperienceReelSystem> sideExperiences = new List<ISideExperienceReelSystem> ();
		private SymbolsArray m_symbolsArray;
		private MachineSettings m_machineSettings;
		private HeightConfiguration m_heightConfiguration;

		/// <summary>
		/// Stays -1 unless a buildup is found. It is set to the reel after the triggering one while
		/// a listed buildup reel is measured, and cleared by populateAllStrips and
		/// resetScatterBuildupStartingReel.
		/// </summary>
		private int scatterBuildupStartingReel = -1;

		public int numberOfReels {
			get {
				return reelsList.Count;
			}
		}
		
		/// <summary>
		/// Both symbol sizes come from the first reel in sorted order, so they assume every reel
		/// shares one size and that at least one reel exists.
		/// </summary>
		public float symbolWidth {
			get {
				return reelsList [0].getSymbolWidth ();
			}
		}

		/// <summary>
		/// With scatter buildup enabled, the extension reads m_symbolsArray, so a SymbolsArray must
		/// be stored before this is called.
		/// </summary>
		public int getPopulatedSymbolsForReel(int reelNumber)
		{
			int populatedSymbols = reelsList[reelNumber].getNumberOfPopulatedSymbols();
			int additionalScatterSymbols = getScatterSymbolAdditionBuildupAdditionForReel (reelNumber);
			return populatedSymbols + additionalScatterSymbols;
		}

		public float symbolHeight {
			get {
				
				return reelsList [0].getSymbolHeight ();
			}
		}

		public int getNumOfSymbolsInReel(int reelIndex){
			return reelsList [reelIndex].symbolList.Count;
		}

		public void Construct(MachineSettings machineSettings)
		{
			m_heightConfiguration = machineSettings.HEIGHT_CONFIGURATION;
			m_machineType = machineSettings.MACHINE_TYPE;
			m_machineTag = machineSettings.MACHINE_TAG;
			m_machineTableDimensions = machineSettings.GetMachineTableDimensions ();
			m_hasJackpot = machineSettings.JACKPOT_CONFIGURATION.hasJackpot;
			m_symbolOddsList = machineSettings.SYMBOL_ODDS_LIST;
			m_scatterResultAdditionalSymbols = machineSettings.data.scatterAnticipationLength;
			m_machineSettings = machineSettings;
			if (machineSettings.data.sideExperiencesConfiguration.hasSymbolOddsScatterChangeSideExperience) {
				sideExperiences.Add(new SymbolOddsScatterChangeReelSystem(machineSettings.MACHINE_TAG, machineSettings,this));
			}
			if (machineSettings.data.sideExperiencesConfiguration.hasOnReelsWildSideExperience) {
				sideExperiences.Add(new OnReelsWildReelSystem(machineSettings.MACHINE_TAG, machineSettings,this));
			}
			// Reels are searched under the root transform, not only under this object. The sizing
			// loop indexes them in discovery order, before the sort, and needs at least
			// numOfColumns of them.
			Reel[] reels = transform.root.GetComponentsInChildren<Reel> ();
			int totalNumberOfSymbols = 0;
			// The pool size is the sum over columns of rows plus populated symbols: 5 columns of 3
			// rows with 20 populated symbols each need 5 × 23 = 115.
			for (int columnIndex = 0; columnIndex < m_machineTableDimensions.numOfColumns; columnIndex++) {
				int numberOfPopulatedSymbols = reels [columnIndex].getNumberOfPopulatedSymbols();
				totalNumberOfSymbols += m_machineTableDimensions.numOfRows + numberOfPopulatedSymbols;
			}
			this.symbolsPool = gameObject.AddComponent<SymbolsPool> ();
			symbolsPool.Construct (m_machineTag, totalNumberOfSymbols);

			for (int reelIndex = 0; reelIndex < reels.Length; reelIndex ++) {
				reelsList.Add(reels[reelIndex]);
				reels[reelIndex].setSymbolsPool(symbolsPool);
				reels[reelIndex].setMachineSettings(machineSettings);

			}

			m_machineTableDimensions = machineSettings.GetMachineTableDimensions ();
			// Sorting by reelNumber makes a reelsList index equal to the reel's number, which
			// every index-based method here relies on.
			reelsList.Sort(delegate(Reel firstValue, Reel secondValue) {
				return (firstValue.reelNumber - secondValue.reelNumber);
			});


		}

		public void showSymbols(SymbolsArray symbolsToShow)
		{
			m_symbolsArray = symbolsToShow;
			for(int reelIndex = 0; reelIndex < m_machineTableDimensions.numOfColumns; reelIndex++) {
				Reel reel = reelsList [reelIndex];	
				Reel previousReel = null;
				// The neighbour is passed from the second reel on, so reel 0 gets none.
				if (0 < reelIndex) {
					previousReel = reelsList [reelIndex - 1];
				}
				reel.loadResultSymbols(m_symbolsArray.resultSymbols[reelIndex], previousReel);
				reel.setTallOnStart(previousReel);
			}
		}

		/// <summary>
		/// Only stores the array. Reels change when populateAllStrips or populateStrip reads it.
		/// </summary>
		public void loadSymbols(SymbolsArray symbolsToLoad)
		{
			m_symbolsArray = symbolsToLoad;
		}

		public Symbol InstantiateSymbol(string resourceRequestTag) {
			return symbolsPool.InstantiateSymbol(resourceRequestTag);
		}

		public void DestroySymbol(GameObject symbolObject) {
			symbolsPool.DestroySymbol(symbolObject);
		}

		public int getScatterBuildupStartingReel(){
			return scatterBuildupStartingReel;
		}

		/// <summary>
		/// Returns how many extra symbols a reel needs for the scatter buildup, or 0 when buildup
		/// is off or not triggered. Example: 2 scatters needed, scatters on reels 0 and 1, listed
		/// reels [2, 3, 4] and 12 per reel. The trigger is reel 1, so reel 3 gets (3 − 1) × 12 = 24
		/// and sets the starting reel to 2, and reel 2 gets 12.
		/// </summary>
		private int getScatterSymbolAdditionBuildupAdditionForReel(int reelIndex) {
			if (!m_machineSettings.HAS_SCATTER_BUILD_UP){
				return 0;
			}
			// The first two reels never get an extension.
			if (reelIndex == 0 || reelIndex == 1){
				return 0;
			}
			int reelOfTrigger = 0;
			int scattersSpotted = 0;
			// Only reels left of reelIndex are scanned. reelOfTrigger is the reel whose scatter
			// makes the count equal the required number, and later scatters do not move it.
			for(int i = 0;i<reelIndex;i++){
				ResultSymbolData[] data = m_symbolsArray.resultSymbols[i];
				foreach(ResultSymbolData singleData in data){
					if (singleData.symbolIdentifier == scatterSymbolIdentifier){
						scattersSpotted += 1;
						if (scattersSpotted == m_machineSettings.data.scatterBuildupConfiguration.scattersNeededForBuildup){
							reelOfTrigger = i;
						}
					}
				}	
			}

			// A count never reached, or reached on reel 0, leaves reelOfTrigger at 0 and gives no
			// extension.
			if (reelOfTrigger < 1){
				return 0;
			}
			int anticipatedSymbols = 0;
			var reelsToShowScatterBuildupOn = m_machineSettings.data.scatterBuildupConfiguration.reelsToShowScatterBuildupOn;

			if (reelsToShowScatterBuildupOn.Contains(reelIndex)){
				this.scatterBuildupStartingReel = reelOfTrigger + 1;
				anticipatedSymbols = (reelIndex - reelOfTrigger) * m_scatterResultAdditionalSymbols;
			}else{
				// A reel outside the list is sized as if it were the last listed reel and does not
				// set the starting reel. With [3, 4], trigger reel 1 and 12 per reel, reel 2 and
				// reel 5 both get (4 − 1) × 12 = 36. The list must not be empty here.
				int lastReelToShowScatterBuildup = reelsToShowScatterBuildupOn[reelsToShowScatterBuildupOn.Count - 1];
				anticipatedSymbols = (lastReelToShowScatterBuildup - reelOfTrigger) * m_scatterResultAdditionalSymbols;
				return anticipatedSymbols;
			}

			return anticipatedSymbols;
		}

		/// <summary>
		/// Clears the starting reel first so only this pass's trigger sets it, then fills the reels
		/// left to right. The result SymbolsArray must already be stored.
		/// </summary>
		public void populateAllStrips()
		{
			scatterBuildupStartingReel = -1;
			for(int reelIndex = 0; reelIndex < reelsList.Count; reelIndex++) {
				populateStrip(reelIndex, getPopulatedSymbolsForReel(reelIndex));
			}
		}

		public void resetScatterBuildupStartingReel(){
			this.scatterBuildupStartingReel = -1;
		}

		/// <summary>
		/// Lays out numOfAddedSymbols rows beneath the reel's current symbols, plus a few rows
		/// above them, then loads the stored result into the reel. stripList receives, in order:
		/// new top symbols, the current symbols, new bottom symbols, previousSymbolsAboveResult,
		/// and fresh copies of the current symbols on the lowest rows.
		/// </summary>
		public void populateStrip (int stripIndex, int numOfAddedSymbols)
		{
			Reel reel = reelsList [stripIndex];
			Reel previousReel = null;
			if (0 < stripIndex) {
				previousReel = reelsList [stripIndex - 1];	
			} 

			// This equals reel.symbolList.Count, and the loops below use the two values
			// interchangeably.
			int numOfSymbolsInCurrentReel = getNumOfSymbolsInReel (stripIndex);
			ResultSymbolData[] resultSymbolsToLoad = m_symbolsArray.resultSymbols [stripIndex];
			Vector3 startingPosition = reel.positionToAdd;
			float symbolOffsetHeight = reel.getSymbolHeight ();

			// With nothing to add, no symbols are spawned and only the result load at the end
			// runs.
			if (numOfAddedSymbols != 0) {
				// One fewer than the tallest configured symbol, but at least 1. A maximum height
				// of 3 gives 2 top rows, and a maximum of 1 still gives 1.
				int numOfAddedSymbolsTop = m_heightConfiguration.getMaxSymbolHeight () - 1;
				if (numOfAddedSymbolsTop < 1) {
					numOfAddedSymbolsTop = 1;
				}

				Symbol symbolScript = null;
				GameObject symbolPrefab = null;

				SymbolDimensions predefineSymbol = null;
				List<string> spriteNamesForSymbol = null;
				// The added rows already include the current symbols and those kept above the last
				// result, so only the remainder is generated: 23 added, 3 current and 2 kept above
				// leave 18.
				int numOfAddedSymbolsBottom = numOfAddedSymbols - reel.symbolList.Count - reel.previousSymbolsAboveResult.Count;
				// The returned array holds the top rows first, then the current result rows, then
				// the new bottom rows. The indexing in the loops below depends on that layout.
				SymbolDimensions[] resultSymbols = populateLogicStrip (stripIndex, numOfAddedSymbolsBottom, numOfAddedSymbolsTop, resultSymbolsToLoad);

				for(int i = 0; i < numOfAddedSymbolsTop; i++) {
					symbolScript = symbolsPool.InstantiateSymbol(m_machineTag);
					symbolPrefab = symbolScript.gameObject;
					// Row numbers count up from startingPosition in symbol heights. With 23 added,
					// 3 current symbols and 2 top rows, the top symbols land on rows 27 and 26.
					int symbolNumber = numOfAddedSymbols + numOfSymbolsInCurrentReel + numOfAddedSymbolsTop - i - 1;
					symbolPrefab.transform.position = new Vector3(startingPosition.x, startingPosition.y + symbolOffsetHeight * symbolNumber, startingPosition.z);
					symbolPrefab.transform.parent = reel.transform;

					predefineSymbol = resultSymbols[i];
					spriteNamesForSymbol = m_machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames((OddsData.SYMBOLS)predefineSymbol.symbolIdentifier, predefineSymbol.itemIdentifier);
					symbolScript.setSymbol((int) predefineSymbol.symbolIdentifier, spriteNamesForSymbol, m_machineSettings.HEIGHT_CONFIGURATION);
					symbolScript.setSymbol(predefineSymbol);

					reel.symbolsAboveStrip.Add(symbolScript);
					reel.stripList.Add(symbolScript);
				} 

				for(int i = 0; i < reel.symbolList.Count; i++) {
					reel.stripList.Add(reel.symbolList [i]);

				}

				for(int i = 0; i < numOfAddedSymbolsBottom; i++) {
					symbolScript = symbolsPool.InstantiateSymbol(m_machineTag);
					symbolPrefab = symbolScript.gameObject;
					// Bottom symbols fill downward from row numOfAddedSymbols − 1. With 23 added
					// and 18 new, they take rows 22 to 5, and the copies made later take rows 2 to
					// 0.
					int symbolNumber = numOfAddedSymbols - i - 1;
					symbolPrefab.transform.position = new Vector3(startingPosition.x, startingPosition.y + symbolOffsetHeight * symbolNumber, startingPosition.z);
					symbolPrefab.transform.parent = reel.transform;

					// Skips the top and current-result entries of the logical strip.
					int predefineSymbolIndex = numOfAddedSymbolsTop + reel.symbolList.Count + i;
					predefineSymbol = resultSymbols[predefineSymbolIndex];
					spriteNamesForSymbol = m_machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames((OddsData.SYMBOLS)predefineSymbol.symbolIdentifier, predefineSymbol.itemIdentifier);
					symbolScript.setSymbol((int) predefineSymbol.symbolIdentifier, spriteNamesForSymbol, m_machineSettings.HEIGHT_CONFIGURATION);
					symbolScript.setSymbol(predefineSymbol);

					reel.stripList.Add(symbolScript);
				} 

				for(int i = 0; i < reel.previousSymbolsAboveResult.Count; i++) {
					reel.stripList.Add(reel.previousSymbolsAboveResult[i]);
				}

				// Spawns a pooled copy of each current symbol on the lowest rows. Each copy reuses
				// the original's dimensions and sprite name and, when present, the same animation
				// GameObject, so stripList ends with what the reel shows now.
				for(int i = 0; i < reel.symbolList.Count; i++) {
					symbolScript = symbolsPool.InstantiateSymbol(m_machineTag);
					symbolPrefab = symbolScript.gameObject;
					int symbolNumber = reel.symbolList.Count - i - 1;
					symbolPrefab.transform.position = new Vector3(startingPosition.x, startingPosition.y + symbolOffsetHeight * symbolNumber, startingPosition.z);
					symbolPrefab.transform.parent = reel.transform;
					predefineSymbol = reel.symbolList[i].dimensions;
					spriteNamesForSymbol = new List<string>(){reel.symbolList [i].spriteName};
					symbolScript.setSymbol((int) predefineSymbol.symbolIdentifier, spriteNamesForSymbol, m_machineSettings.HEIGHT_CONFIGURATION);

					symbolScript.setSymbol(predefineSymbol);

					if (reel.symbolList[i].animatedSymbol != null){
						symbolScript.setAnimatedSymbol(reel.symbolList[i].animatedSymbol);
						GameObject animationObject = reel.symbolList[i].animatedSymbol.AnimationGameObject;
						symbolScript.animatedSymbol.AnimationGameObject = animationObject;
					}
					reel.stripList.Add(symbolScript);
				}

				for(int i = 0; i < numOfSymbolsInCurrentReel; i++) {
					Symbol symb = reel.symbolList [i];
					// Moves the current symbols up by numOfAddedSymbols rows, between the new
					// bottom rows and the top rows.
					symb.gameObject.transform.position += new Vector3(0, symbolOffsetHeight * numOfAddedSymbols, 0);
				}
			}
			// Runs whether or not symbols were added.
			reel.loadResultSymbols(resultSymbolsToLoad, previousReel);				
		}

		/// <summary>
		/// Returns numOfAddedSymbolsTop + current symbols + numOfAddedSymbolsBottom entries. The
		/// known results sit after the top slots. Cells covered by tall symbols are then filled
		/// from both sides, and the rest are chosen at random, with each pick capped so a tall
		/// symbol fits in the space left.
		/// </summary>
		public SymbolDimensions[] populateLogicStrip(int stripIndex, int numOfAddedSymbolsBottom, int numOfAddedSymbolsTop, ResultSymbolData[] results)
		{
			List<SymbolDimensions> symbolDimensionsList = new List<SymbolDimensions> ();

			// Builds new SymbolDimensions from each configured one, then lets each side experience
			// adjust this candidate list using the spin results.
			foreach (SymbolDimensions dimensions in m_heightConfiguration.getFullSymbolDimensionList().Values) {
				var symbolDimensions = new SymbolDimensions(dimensions);
				symbolDimensionsList.Add(symbolDimensions);
			}

			foreach (ISideExperienceReelSystem sideExperience in sideExperiences) {
				sideExperience.ModifySymbolDimensionsBeforeGeneration(symbolDimensionsList,results);
			}

			int numOfSymbolsInCurrentReel = getNumOfSymbolsInReel (stripIndex);
			int numOfSymbolsInStrip = numOfSymbolsInCurrentReel + numOfAddedSymbolsBottom + numOfAddedSymbolsTop;
			SymbolDimensions[] resultSymbols = new SymbolDimensions[numOfSymbolsInStrip];
			// Needs at least as many results as the reel has symbols. Each result is looked up by
			// its item identifier.
			for (int resultSymbolIndex = 0; resultSymbolIndex < numOfSymbolsInCurrentReel; resultSymbolIndex++) {
				var current = m_heightConfiguration.getSymbolDimensionByItemId (results [resultSymbolIndex].itemIdentifier); 
				int actualResultSymbolIndex = numOfAddedSymbolsTop + resultSymbolIndex;
				resultSymbols [actualResultSymbolIndex] = current;
			}

			// Downward pass: a defined entry of height h fills the next h − 1 empty slots, so a
			// height-3 symbol at slot 2 fills empty slots 3 and 4 but not 5. These fills sit below
			// the result, so their count shrinks the bottom random span and moves its start.
			int numOfauttomaticallyLoadedSymbolsTop = 0;
			var lastDefinedSymbol = null as SymbolDimensions;
			int lastDefinedSymbolTopCount = 0;
			for (int i = 0; i < numOfSymbolsInStrip; i++) {
				var current = resultSymbols [i] as SymbolDimensions;
				if ((current != lastDefinedSymbol) && (current != null)) {
					lastDefinedSymbol = current;
					lastDefinedSymbolTopCount = lastDefinedSymbol.height;
				}
				if (resultSymbols [i] == null && 0 < lastDefinedSymbolTopCount) {
					resultSymbols [i] = lastDefinedSymbol;
					numOfauttomaticallyLoadedSymbolsTop++;
				}
				lastDefinedSymbolTopCount--;
			}

			// Upward pass from the last result slot: a defined entry of height h fills the h − 1
			// empty slots before it, and an isStack entry keeps filling every empty slot before it
			// until another entry is reached. The fill count shrinks the top random span.
			int numOfauttomaticallyLoadedSymbolsBottom = 0;
			var lastDefinedBottomSymbol = null as SymbolDimensions;
			int lastDefinedSymbolBottomCount = 0;
			var endIndex = numOfAddedSymbolsTop + results.Length - 1;
			for (int i = endIndex; 0 <= i; i--) {
				var current = resultSymbols [i];
				if ((current != lastDefinedBottomSymbol) || (lastDefinedSymbolBottomCount == 0)) {
					if (current != null) {
						lastDefinedBottomSymbol = current;
						lastDefinedSymbolBottomCount = lastDefinedBottomSymbol.height;
					} 
				}
				if (resultSymbols [i] == null && 0 < lastDefinedSymbolBottomCount) {
					resultSymbols [i] = lastDefinedBottomSymbol;
					numOfauttomaticallyLoadedSymbolsBottom++;
				} else if (resultSymbols [i] == null && lastDefinedBottomSymbol.isStack) {
					resultSymbols [i] = lastDefinedBottomSymbol;
					numOfauttomaticallyLoadedSymbolsBottom++;
				} 
				lastDefinedSymbolBottomCount--;
			}

			// Random bottom symbols start just past the result and the downward fills. Each pick
			// occupies as many following slots as its height, and symbolsRemaining caps that
			// height: with 5 slots, a height-3 pick takes 3 and the next pick may be at most 2
			// tall.
			int symbolsToRandom = numOfAddedSymbolsBottom - numOfauttomaticallyLoadedSymbolsTop;
			int symbolCount = 0;
			SymbolDimensions generatedSymbol = null;
			for (int i = 0; i < symbolsToRandom; i++) {
				var symbolNumber = i + numOfAddedSymbolsTop + numOfSymbolsInCurrentReel + numOfauttomaticallyLoadedSymbolsTop;
				if (symbolCount == 0) {
					int symbolsRemaining = symbolsToRandom - i;
					if (symbolsRemaining == 0){
						symbolsRemaining = 1;
					}
					generatedSymbol = Symbol.getRandomSymbolWithMaxHeight (stripIndex, symbolsRemaining,symbolDimensionsList) as SymbolDimensions;
					symbolCount = generatedSymbol.height;
				}
				resultSymbols [symbolNumber] = generatedSymbol;
				symbolCount--;
			}
			// Random top symbols fill from slot 0, stopping before the slots next to the result
			// that the upward pass filled.
			int symbolsToRandomTop = numOfAddedSymbolsTop - numOfauttomaticallyLoadedSymbolsBottom;
			symbolCount = 0;
			for (int i = 0; i < symbolsToRandomTop; i++) {
				var symbolNumber = i;
				if (symbolCount == 0) {
					int symbolsRemaining = symbolsToRandomTop - i;
					if (symbolsRemaining == 0){
						symbolsRemaining = 1;
					}
					generatedSymbol = Symbol.getRandomSymbolWithMaxHeight (stripIndex, symbolsRemaining,symbolDimensionsList) as SymbolDimensions;
					symbolCount = generatedSymbol.height;
				}
				resultSymbols [symbolNumber] = generatedSymbol;
				symbolCount--;
			}
			return resultSymbols;
		}

		/// <summary>
		/// Calls resetStrip on every reel in sorted order.
		/// </summary>
		public void resetCollection()
		{
			for (int reelIndex = 0; reelIndex < reelsList.Count; reelIndex++){
				reelsList[reelIndex].resetStrip();
			}
		}

		/// <summary>
		/// Despite the loop variable's name, this walks reels, not rows.
		/// </summary>
		public void removeSymbolsBelowCollection()
		{
			for (int symbolRow = 0; symbolRow < reelsList.Count; symbolRow++) {
				reelsList [symbolRow].removeSymbolsBelowFinal ();
			}
		}

		/// <summary>
		/// x indexes the sorted reel list and y indexes that reel's symbolList.
		/// </summary>
		public Symbol getSymbol(int x, int y)
		{
			return reelsList [x].symbolList [y];
		}

		public void StopAllReels()
		{
		}

		/// <summary>
		/// Calls resetPositions on every reel.
		/// </summary>
		public void ResetReelsPosition()
		{
			foreach(Reel r in this.reelsList)
			{
				r.resetPositions();
			}
		}
	}
}
