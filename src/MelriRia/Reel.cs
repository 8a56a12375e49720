using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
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

		public void addReelObject(GameObject gameObject) { throw new NotImplementedException(); }
		public int getNumberOfPopulatedSymbols() { throw new NotImplementedException(); }
		public float getSymbolHeight() { throw new NotImplementedException(); }
		public float getSymbolWidth() { throw new NotImplementedException(); }
		public Bounds getViewportBounds() { throw new NotImplementedException(); }
		public void loadResultSymbols(ResultSymbolData[] resultSymbolDatas, Reel reel) { throw new NotImplementedException(); }
		public void modifyReelBeforeAnimation(ISpinResult iSpinResult, ISpinResult iSpinResult2) { throw new NotImplementedException(); }
		public void onReelMovementStop() { throw new NotImplementedException(); }
		public void removeSymbolsBelowFinal() { throw new NotImplementedException(); }
		public void resetPositions() { throw new NotImplementedException(); }
		public void resetStrip() { throw new NotImplementedException(); }
		public void setMachineSettings(MachineSettings machineSettings) { throw new NotImplementedException(); }
		public void setSymbolsPool(SymbolsPool symbolsPool) { throw new NotImplementedException(); }
		public void setTallOnStart(Reel reel) { throw new NotImplementedException(); }
		public bool shouldAnimateReel(int number, ISpinResult iSpinResult, ISpinResult iSpinResult2) { throw new NotImplementedException(); }
	}
}
