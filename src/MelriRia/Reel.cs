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

		public void addReelObject(GameObject reelObject) { throw new NotImplementedException(); }

		public int getNumberOfPopulatedSymbols()
		{
			return numOfPopulatedSymbols;
		}

		public float getSymbolHeight()
		{
			return yDistanceBetweenSymbols;
		}

		public float getSymbolWidth() { throw new NotImplementedException(); }
		public Bounds getViewportBounds() { throw new NotImplementedException(); }

		/// <summary>
		/// Shows the result on the reel's own symbols, top first (symbolList[0] is the top row, the
		/// last one sits at positionToAdd). Missing symbols are taken from the pool.
		/// </summary>
		public void loadResultSymbols(ResultSymbolData[] resultSymbols, Reel previousReel)
		{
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
			}
		}

		public void modifyReelBeforeAnimation(ISpinResult currentSpinResult, ISpinResult nextSpinResult) { throw new NotImplementedException(); }
		public void onReelMovementStop() { throw new NotImplementedException(); }
		public void removeSymbolsBelowFinal() { throw new NotImplementedException(); }
		public void resetPositions() { throw new NotImplementedException(); }
		public void resetStrip() { throw new NotImplementedException(); }

		public void setMachineSettings(MachineSettings machineSettings)
		{
			this.machineSettings = machineSettings;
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

		public bool shouldAnimateReel(int reelIndex, ISpinResult currentSpinResult, ISpinResult nextSpinResult) { throw new NotImplementedException(); }
	}
}
