using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The cascade rule of CascadeType.BURSTING machines: the winning symbols burst and collapse
	/// as in CascadingLogic, and each win's middle cell is the centre of a main explosion.
	/// </summary>
	public class BurstingLogic : CascadingLogic
	{
		private List<Vector2> mainExplosions = new List<Vector2>();

		/// <summary>
		/// A refilled result set carries the burst cells and the main explosions before it.
		/// </summary>
		public override void addDataToResultSet(ResultSet resultSet)
		{
			if (0 < symbolsToCascade.Count)
			{
				resultSet.AddSideExperienceResultData(new BurstingResultData(symbolsToCascade, mainExplosions));
			}
		}

		/// <summary>
		/// A win of three cells explodes from its second; the cells then collapse as in
		/// CascadingLogic.
		/// </summary>
		public override ResultSymbolData[][] collapseResultSet(ResultSymbolData[][] actualSymbols, List<WinningSymbolsCombination> lineWins)
		{
			mainExplosions = new List<Vector2>();
			foreach (WinningSymbolsCombination lineWin in lineWins)
			{
				Vector2 centre = lineWin.winningSymbols[lineWin.winningSymbols.Count / 2];
				if (!mainExplosions.Contains(centre))
				{
					mainExplosions.Add(centre);
				}
			}
			return base.collapseResultSet(actualSymbols, lineWins);
		}

		public override void reset()
		{
			base.reset();
			mainExplosions = new List<Vector2>();
		}
	}
}
