using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Draws the machine's pay lines for SpinDirector: the active lines, winning lines with squares,
	/// the pay-table blink, scatter build-ups and the classic machine's coin shower. Lines and
	/// squares are objects under a "Lines" object of the reel system; a line is shown through the
	/// points of its pay line, a square at each winning symbol.
	/// </summary>
	public class LineAnimator
	{
		private const string CLASSIC_COINS_PAUSE_REFERENCE = "ClassicCoins";
		private const float PAY_TABLE_BLINK_INTERVAL = 0.25f;

		public bool f_isDuringLineAnimation;
		public Action<WinningSymbolsCombination> onLineShown;

		private readonly List<GameObject> shownLines = new List<GameObject>();
		private readonly ReelSystem reelSystem;
		private readonly LineDefinitions lineDefinitions;
		private readonly LineDrawer lineDrawer;
		private readonly IScatterBuildupExecutor scatterBuildupExecutor;
		private readonly GameObject payTableGlow;

		/// <summary>
		/// The build-up executor is the stage's own when it has one, else a fire square.
		/// </summary>
		public LineAnimator(ReelSystem reelSystem, MachineSettings machineSettings)
		{
			this.reelSystem = reelSystem;
			lineDefinitions = new LineDefinitions(machineSettings.MACHINE_TABLE_TYPE);
			GameObject linesObject = new GameObject("Lines");
			linesObject.transform.parent = reelSystem.transform;
			lineDrawer = linesObject.AddComponent<LineDrawer>();
			payTableGlow = new GameObject("PayTableGlow");
			payTableGlow.transform.parent = linesObject.transform;
			payTableGlow.SetActive(false);
			scatterBuildupExecutor = (IScatterBuildupExecutor)reelSystem.transform.root.GetComponentInChildren(typeof(IScatterBuildupExecutor));
			if (scatterBuildupExecutor == null)
			{
				scatterBuildupExecutor = linesObject.AddComponent<FireScatterBuildupExecutor>();
			}
			scatterBuildupExecutor.setLineDrawer(lineDrawer);
		}

		/// <summary>
		/// The pay table glows on and off for the glow time.
		/// </summary>
		public void BlinkPayTable(float showGlowTime, SpinDirector spinDirector)
		{
			spinDirector.StartCoroutine(blinkPayTableRoutine(showGlowTime));
		}

		private IEnumerator blinkPayTableRoutine(float showGlowTime)
		{
			for (float time = 0; time < showGlowTime; time += PAY_TABLE_BLINK_INTERVAL)
			{
				payTableGlow.SetActive(!payTableGlow.activeSelf);
				yield return new WaitForSeconds(PAY_TABLE_BLINK_INTERVAL);
			}
			payTableGlow.SetActive(false);
		}

		public void ExecuteScatterBuildUpAnimation(int reelIndex, int scatterBuildupCounter, float duration)
		{
			scatterBuildupExecutor.StartScatterBuildup(reelSystem.reelsList[reelIndex], scatterBuildupCounter, duration);
		}

		/// <summary>
		/// Coins fly up out of the middle reel's window for the glow time, five a second. When the
		/// flow should wait for them, the director is paused until they are done.
		/// </summary>
		public void ShootCoinsFromClassicMachine(float showGlowTime, SpinDirector spinDirector, bool shouldWaitForCoins)
		{
			Bounds window = reelSystem.reelsList[reelSystem.numberOfReels / 2].getViewportBounds();
			Tools.ShootCoinsAt(window.center, window.center + new Vector3(0, window.size.y, 0), showGlowTime, (int)(showGlowTime * 5), spinDirector);
			if (shouldWaitForCoins)
			{
				spinDirector.Pause(CLASSIC_COINS_PAUSE_REFERENCE);
				spinDirector.StartCoroutine(continueAfterCoins(showGlowTime, spinDirector));
			}
		}

		private IEnumerator continueAfterCoins(float showGlowTime, SpinDirector spinDirector)
		{
			yield return new WaitForSeconds(showGlowTime);
			spinDirector.Continue(CLASSIC_COINS_PAUSE_REFERENCE);
		}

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
			f_isDuringLineAnimation = false;
		}

		public void finishLineAminationNow()
		{
			clearLine();
		}

		/// <summary>
		/// Shows pay lines 1 to heighestActiveLine together; they go after 1/lineRelativeSpeed
		/// seconds (or with the next clearLine).
		/// </summary>
		public void showActiveLines(int heighestActiveLine, float lineRelativeSpeed)
		{
			List<GameObject> activeLines = new List<GameObject>();
			for (int line = 0; line < heighestActiveLine && line < lineDefinitions.lines.Length; line++)
			{
				activeLines.Add(createLine(line));
			}
			lineDrawer.StartCoroutine(removeLinesAfter(activeLines, 1f / lineRelativeSpeed));
		}

		private IEnumerator removeLinesAfter(List<GameObject> lines, float delay)
		{
			yield return new WaitForSeconds(delay);
			foreach (GameObject line in lines)
			{
				if (shownLines.Remove(line))
				{
					UnityEngine.Object.Destroy(line);
				}
			}
		}

		public void showLineWithSquares(WinningSymbolsCombination lineWinData)
		{
			showLineWithSquares(lineWinData, true);
		}

		/// <summary>
		/// A line win shows its pay line and a square on each winning symbol; any other win
		/// (scatter, bonus, jackpot) shows the squares only. Listeners then hear of the shown win.
		/// </summary>
		public void showLineWithSquares(WinningSymbolsCombination lineWinData, bool isLineWin)
		{
			GameObject line = isLineWin ? createLine(lineWinData.winningLine) : createLineObject("Win");
			foreach (Vector2 position in lineWinData.winningSymbols)
			{
				GameObject square = new GameObject("Square");
				square.transform.parent = line.transform;
				square.transform.position = reelSystem.getSymbol((int)position.x, (int)position.y).transform.position;
			}
			f_isDuringLineAnimation = true;
			if (onLineShown != null)
			{
				onLineShown(lineWinData);
			}
		}

		private GameObject createLineObject(string name)
		{
			GameObject line = new GameObject(name);
			line.transform.parent = lineDrawer.transform;
			shownLines.Add(line);
			return line;
		}

		/// <summary>
		/// A pay line: one point on each reel, at the row its definition names.
		/// </summary>
		private GameObject createLine(int lineIndex)
		{
			GameObject line = createLineObject("Line" + (lineIndex + 1));
			foreach (Vector2 point in lineDefinitions.lines[lineIndex])
			{
				GameObject linePoint = new GameObject("Point");
				linePoint.transform.parent = line.transform;
				linePoint.transform.position = reelSystem.getSymbol((int)point.x, (int)point.y).transform.position;
			}
			return line;
		}

		public void stopPreviousBuildup()
		{
			scatterBuildupExecutor.StopPreviousBuildups();
		}
	}
}
