using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Draws the machine's pay lines for SpinDirector: the active lines, winning lines with squares,
	/// the pay-table blink, scatter build-ups and the classic machine's coin shower.
	/// </summary>
	public class LineAnimator
	{
		public bool f_isDuringLineAnimation;
		public Action<WinningSymbolsCombination> onLineShown;

		private readonly List<GameObject> shownLines = new List<GameObject>();

		public void BlinkPayTable(float showGlowTime, SpinDirector spinDirector) { throw new NotImplementedException(); }
		public void ExecuteScatterBuildUpAnimation(int reelIndex, int scatterBuildupCounter, float duration) { throw new NotImplementedException(); }
		public void ShootCoinsFromClassicMachine(float showGlowTime, SpinDirector spinDirector, bool shouldWaitForCoins) { throw new NotImplementedException(); }

		/// <summary>
		/// Removes the lines and squares now shown.
		/// </summary>
		public void clearLine()
		{
			foreach (GameObject line in shownLines)
			{
				UnityEngine.Object.Destroy(line);
			}
			shownLines.Clear();
		}

		public void finishLineAminationNow() { throw new NotImplementedException(); }
		public void showActiveLines(int heighestActiveLine, float lineRelativeSpeed) { throw new NotImplementedException(); }
		public void showLineWithSquares(WinningSymbolsCombination lineWinData) { throw new NotImplementedException(); }
		public void showLineWithSquares(WinningSymbolsCombination lineWinData, bool isLineWin) { throw new NotImplementedException(); }
		public void stopPreviousBuildup() { throw new NotImplementedException(); }
	}
}
