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

		public void addReelObject(GameObject reelObject) { throw new NotImplementedException(); }
		public int getNumberOfPopulatedSymbols() { throw new NotImplementedException(); }
		public float getSymbolHeight() { throw new NotImplementedException(); }
		public float getSymbolWidth() { throw new NotImplementedException(); }
		public Bounds getViewportBounds() { throw new NotImplementedException(); }
		public void loadResultSymbols(ResultSymbolData[] resultSymbols, Reel previousReel) { throw new NotImplementedException(); }
		public void modifyReelBeforeAnimation(ISpinResult currentSpinResult, ISpinResult nextSpinResult) { throw new NotImplementedException(); }
		public void onReelMovementStop() { throw new NotImplementedException(); }
		public void removeSymbolsBelowFinal() { throw new NotImplementedException(); }
		public void resetPositions() { throw new NotImplementedException(); }
		public void resetStrip() { throw new NotImplementedException(); }
		public void setMachineSettings(MachineSettings machineSettings) { throw new NotImplementedException(); }
		public void setSymbolsPool(SymbolsPool symbolsPool) { throw new NotImplementedException(); }
		public void setTallOnStart(Reel previousReel) { throw new NotImplementedException(); }
		public bool shouldAnimateReel(int reelIndex, ISpinResult currentSpinResult, ISpinResult nextSpinResult) { throw new NotImplementedException(); }
	}
}
