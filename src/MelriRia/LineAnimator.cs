using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class LineAnimator
	{
		public bool f_isDuringLineAnimation;
		public Action<WinningSymbolsCombination> onLineShown;

		public void BlinkPayTable(float value, SpinDirector spinDirector) { throw new NotImplementedException(); }
		public void ExecuteScatterBuildUpAnimation(int number, int number2, float value) { throw new NotImplementedException(); }
		public void ShootCoinsFromClassicMachine(float value, SpinDirector spinDirector, bool flag) { throw new NotImplementedException(); }
		public void clearLine() { throw new NotImplementedException(); }
		public void finishLineAminationNow() { throw new NotImplementedException(); }
		public void showActiveLines(int number, float value) { throw new NotImplementedException(); }
		public void showLineWithSquares(WinningSymbolsCombination winningSymbolsCombination) { throw new NotImplementedException(); }
		public void showLineWithSquares(WinningSymbolsCombination winningSymbolsCombination, bool flag) { throw new NotImplementedException(); }
		public void stopPreviousBuildup() { throw new NotImplementedException(); }
	}
}
