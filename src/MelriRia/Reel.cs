using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// One reel of a machine's reel system (ReelSystem): it holds the reel's result symbols, the
	/// strip that scrolls during a spin and the objects attached to it, and loads each spin's
	/// result symbols from the symbols pool.
	/// </summary>
	public class Reel : MonoBehaviour
	{
		public int numOfPopulatedSymbols;
		public int populatedSymbolsStep;
		public Vector3 positionToAdd;
		public List<Symbol> previousSymbolsAboveResult;
		public int reelNumber;
		public List<Symbol> stripList;
		public List<Symbol> symbolList;
		public List<Symbol> symbolsAboveStrip;
		public float yDistanceBetweenSymbols;

		private SymbolsPool symbolsPool;
		private MachineSettings machineSettings;
		private Vector3 restLocalPosition;
		private List<ISideExperienceOnReel> sideExperiences = new List<ISideExperienceOnReel>();
		private List<GameObject> reelObjects = new List<GameObject>();
		private int reelObjectsRidingAway;

		/// <summary>
		/// The object moves with the reel from now on: the reel's next spin carries it away, and it
		/// is gone when that spin stops.
		/// </summary>
		public void addReelObject(GameObject reelObject)
		{
			reelObject.transform.parent = transform;
			reelObjects.Add(reelObject);
		}

		public int getNumberOfPopulatedSymbols()
		{
			return numOfPopulatedSymbols;
		}

		public float getSymbolHeight()
		{
			return yDistanceBetweenSymbols;
		}

		public float getSymbolWidth()
		{
			return symbolList[0].getSymbolBounds().x;
		}

		/// <summary>
		/// The reel's window: one symbol wide, its visible rows high, from the bottom row
		/// (positionToAdd) up.
		/// </summary>
		public Bounds getViewportBounds()
		{
			Vector3 center = positionToAdd + new Vector3(0, yDistanceBetweenSymbols * (symbolList.Count - 1) / 2f, 0);
			return new Bounds(center, new Vector3(getSymbolWidth(), yDistanceBetweenSymbols * symbolList.Count, 0));
		}

		/// <summary>
		/// Shows the result on the reel's own symbols, top first (symbolList[0] is the top row, the
		/// last one sits at positionToAdd). Missing symbols are taken from the pool. The reel's side
		/// experiences drop what they showed on the last result, then see each result symbol and
		/// the strip built for this spin.
		/// </summary>
		public void loadResultSymbols(ResultSymbolData[] resultSymbols, Reel previousReel)
		{
			foreach (ISideExperienceOnReel sideExperience in sideExperiences)
			{
				sideExperience.Reset();
			}
			for (int i = 0; i < resultSymbols.Length; i++)
			{
				if (symbolList.Count <= i)
				{
					Symbol newSymbol = symbolsPool.InstantiateSymbol(machineSettings.MACHINE_TAG);
					newSymbol.transform.position = positionToAdd + new Vector3(0, yDistanceBetweenSymbols * (resultSymbols.Length - i - 1), 0);
					newSymbol.transform.parent = transform;
					symbolList.Add(newSymbol);
				}
				ResultSymbolData result = resultSymbols[i];
				List<string> spriteNames = machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames((OddsData.SYMBOLS)result.symbolIdentifier, result.itemIdentifier);
				symbolList[i].setSymbol(result.symbolIdentifier, spriteNames, machineSettings.HEIGHT_CONFIGURATION);
				symbolList[i].setSymbol(machineSettings.HEIGHT_CONFIGURATION.getSymbolDimensionByItemId(result.itemIdentifier));
				foreach (ISideExperienceOnReel sideExperience in sideExperiences)
				{
					sideExperience.HandleResultSymbol(symbolList[i], result);
				}
			}
			foreach (ISideExperienceOnReel sideExperience in sideExperiences)
			{
				sideExperience.HandleStripList(stripList);
			}
		}

		public void modifyReelBeforeAnimation(ISpinResult currentSpinResult, ISpinResult nextSpinResult)
		{
			reelObjectsRidingAway = reelObjects.Count;
			foreach (ISideExperienceOnReel sideExperience in sideExperiences)
			{
				sideExperience.modifyReelBeforeAnimation(reelNumber, currentSpinResult, nextSpinResult);
			}
		}

		public void onReelMovementStop()
		{
			foreach (ISideExperienceOnReel sideExperience in sideExperiences)
			{
				sideExperience.OnReelMovementStop(reelNumber);
			}
		}

		/// <summary>
		/// Gives back to the pool the strip symbols below the result (they follow it in stripList).
		/// </summary>
		public void removeSymbolsBelowFinal()
		{
			int firstBelow = stripList.IndexOf(symbolList[symbolList.Count - 1]) + 1;
			for (int i = firstBelow; i < stripList.Count; i++)
			{
				symbolsPool.DestroySymbol(stripList[i].gameObject);
			}
			stripList.RemoveRange(firstBelow, stripList.Count - firstBelow);
			previousSymbolsAboveResult.Clear();
		}

		/// <summary>
		/// Moves the reel back to where it rests, leaving what it carries where the spin left it:
		/// the result stands in the window again, relative to a reel at rest.
		/// </summary>
		public void resetPositions()
		{
			List<Transform> children = new List<Transform>();
			List<Vector3> positions = new List<Vector3>();
			foreach (Transform child in transform)
			{
				children.Add(child);
				positions.Add(child.position);
			}
			transform.localPosition = restLocalPosition;
			for (int i = 0; i < children.Count; i++)
			{
				children[i].position = positions[i];
			}
		}

		/// <summary>
		/// After a spin only the result and the symbols just above it stay on the reel; the latter
		/// start the next spin's strip (previousSymbolsAboveResult). The rest go back to the pool,
		/// and the objects the spin carried away are destroyed.
		/// </summary>
		public void resetStrip()
		{
			for (int i = 0; i < reelObjectsRidingAway; i++)
			{
				Destroy(reelObjects[i]);
			}
			reelObjects.RemoveRange(0, reelObjectsRidingAway);
			reelObjectsRidingAway = 0;
			foreach (Symbol symbol in stripList)
			{
				if (!symbolList.Contains(symbol) && !symbolsAboveStrip.Contains(symbol))
				{
					symbolsPool.DestroySymbol(symbol.gameObject);
				}
			}
			stripList.Clear();
			previousSymbolsAboveResult = symbolsAboveStrip;
			symbolsAboveStrip = new List<Symbol>();
		}

		/// <summary>
		/// Also notes where the reel rests and builds the reel's side experiences the machine
		/// turns on. Consecutive wins carries the wild path one inside it.
		/// </summary>
		public void setMachineSettings(MachineSettings machineSettings)
		{
			this.machineSettings = machineSettings;
			restLocalPosition = transform.localPosition;
			string tag = machineSettings.MACHINE_TAG;
			SideExperiencesConfiguration configuration = machineSettings.data.sideExperiencesConfiguration;
			if (configuration.hasPuzzleSideExperience)
				sideExperiences.Add(new ReelPuzzleSideExperience(tag));
			if (configuration.hasWildDragonSideExperience)
				sideExperiences.Add(new ReelWildDragonSideExperience(tag, machineSettings));
			if (configuration.hasGenieSideExperience)
				sideExperiences.Add(new ReelGenieSideExperience(tag, machineSettings));
			if (configuration.hasSymbolSideBarSideExperience)
				sideExperiences.Add(new ReelSymbolSideBarSideExperience(tag));
			if (configuration.expandedWildsConfiguration.hasExpandedWilds)
				sideExperiences.Add(new ReelWildExpandedSideExperience(tag, machineSettings, this));
			if (configuration.hasJumpingWildsExperience)
				sideExperiences.Add(new ReelJumpingWildsSideExperience(machineSettings, tag, this));
			if (configuration.hasWildMultiplierSideExperience)
				sideExperiences.Add(new ReelWildMultiplierSideExperience(tag, machineSettings, this));
			if (configuration.hasFreeSpinsConstReelChangeSideExprerience)
				sideExperiences.Add(new ReelConstReelChangeSideExperience(tag, machineSettings));
			if (configuration.hasSelectConstReelSideExprerience)
				sideExperiences.Add(new ReelSelectConstReelByItemSideExperience(tag, machineSettings));
			if (configuration.hasMatchAnySideExperience)
				sideExperiences.Add(new ReelMatchAnySideExperience(tag, machineSettings, this));
			if (configuration.hasAllWaysWildSideExperience)
				sideExperiences.Add(new ReelAllWaysWildSideExperience(machineSettings));
			if (configuration.hasRespinSideExperience)
				sideExperiences.Add(new ReelRespinSideExperience(tag, machineSettings, this));
			if (configuration.hasSymbolSwappingSideExperience)
				sideExperiences.Add(new ReelSymbolSwappingSideExperience(tag, machineSettings, this));
			if (configuration.hasSymbolsToWildSideExperience)
				sideExperiences.Add(new ReelSymbolsToWildSideExperience(machineSettings, this));
			if (configuration.hasStickySymbolsSideExperience)
				sideExperiences.Add(new ReelStickySymbolsSideExperience(tag, machineSettings, this));
			if (configuration.hasFreeSpinsNumberGeneratorSideExperience)
				sideExperiences.Add(new ReelFreeSpinNumberGeneratorSideExperience(tag, machineSettings, this));
			if (configuration.consecutiveWinsSideExperienceConfiguration.hasConsecutiveWinsSideExperience)
				sideExperiences.Add(new ReelConsecutiveWinsSideExperience(tag, machineSettings, this));
			else if (configuration.hasWildPathSideExperience)
				sideExperiences.Add(new ReelWildPathSideExperience(tag, machineSettings, this));
			if (configuration.additionalFreeSpinsFromSymbolConfiguration.hasAdditionalFreeSpinsFromSymbol)
				sideExperiences.Add(new ReelAdditionalFreeSpinsFromSymbol(this));
			if (configuration.blankSymbolPaddingConfiguration.hasBlankPadding)
				sideExperiences.Add(new ReelBlankSymbolsPadding(machineSettings, this));
			if (machineSettings.data.minimumBetJackpotEligibility > 1)
				sideExperiences.Add(new ReelJackpotEligibilitySideExperience(machineSettings));
			IStageData stageData = machineSettings.data.instanceStageData.stageData;
			if (stageData != null && stageData.getStageDataType() == eStageDataType.CHALLENGE_DATA)
				sideExperiences.Add(new ReelChallengeExperience());
		}

		public void setSymbolsPool(SymbolsPool symbolsPool)
		{
			this.symbolsPool = symbolsPool;
		}

		/// <summary>
		/// A tall symbol is drawn once, by its top cell: the cells below it that it covers hide
		/// their sprites.
		/// </summary>
		public void setTallOnStart(Reel previousReel)
		{
			int covered = 0;
			foreach (Symbol symbol in symbolList)
			{
				symbol.sprite.gameObject.SetActive(covered == 0);
				if (covered == 0)
				{
					covered = symbol.dimensions.height;
				}
				covered--;
			}
		}

		/// <summary>
		/// A reel turns unless one of its side experiences holds it (a respin keeps a reel still).
		/// </summary>
		public bool shouldAnimateReel(int reelIndex, ISpinResult currentSpinResult, ISpinResult nextSpinResult)
		{
			bool shouldAnimate = true;
			foreach (ISideExperienceOnReel sideExperience in sideExperiences)
			{
				shouldAnimate &= sideExperience.shouldAnimateReel(currentSpinResult, nextSpinResult, reelIndex);
			}
			return shouldAnimate;
		}
	}
}
