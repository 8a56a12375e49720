using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The cascade rule of CascadeType.NON_ADJACENT_PAY and MATCH_ANY machines: it decides whether
	/// a step's result collapses and removes the winning symbols from the window, which
	/// CascadingSpinService then refills.
	/// </summary>
	public class CascadingLogic : ICascadeLogic
	{
		/// <summary>
		/// The cells the last collapse removed (x the reel, y the row); empty until a collapse.
		/// </summary>
		protected List<Vector2> symbolsToCascade = new List<Vector2>();

		/// <summary>
		/// A refilled result set carries the cells that the collapse before it removed.
		/// </summary>
		public virtual void addDataToResultSet(ResultSet resultSet)
		{
			if (0 < symbolsToCascade.Count)
			{
				resultSet.AddSideExperienceResultData(new CascadeSideExperienceData(symbolsToCascade));
			}
		}

		/// <summary>
		/// Removes every cell of the wins and lets the symbols above fall into the gaps: row 0 is
		/// the top, so a reel (A, B, C) that loses B becomes (empty, A, C). The empty cells are
		/// null, left at the top of each reel for the generator to fill.
		/// </summary>
		public virtual ResultSymbolData[][] collapseResultSet(ResultSymbolData[][] actualSymbols, List<WinningSymbolsCombination> lineWins)
		{
			symbolsToCascade = new List<Vector2>();
			foreach (WinningSymbolsCombination lineWin in lineWins)
			{
				foreach (Vector2 position in lineWin.winningSymbols)
				{
					if (!symbolsToCascade.Contains(position))
					{
						symbolsToCascade.Add(position);
					}
				}
			}
			ResultSymbolData[][] collapsed = new ResultSymbolData[actualSymbols.Length][];
			for (int column = 0; column < actualSymbols.Length; column++)
			{
				collapsed[column] = new ResultSymbolData[actualSymbols[column].Length];
				int target = actualSymbols[column].Length - 1;
				for (int row = actualSymbols[column].Length - 1; 0 <= row; row--)
				{
					if (!symbolsToCascade.Contains(new Vector2(column, row)))
					{
						collapsed[column][target] = actualSymbols[column][row];
						target--;
					}
				}
			}
			return collapsed;
		}

		/// <summary>
		/// A new spin starts with nothing collapsed.
		/// </summary>
		public virtual void reset()
		{
			symbolsToCascade = new List<Vector2>();
		}

		/// <summary>
		/// A step collapses while it has wins to remove.
		/// </summary>
		public bool shouldCollapse(CascadingSpinResult cascadingSpinResult)
		{
			return cascadingSpinResult.lineWinsList != null && 0 < cascadingSpinResult.lineWinsList.Count;
		}
	}
}
