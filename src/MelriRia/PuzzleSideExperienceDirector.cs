/*
 * Before win lines are shown, builds a puzzle win from the first symbol that carries
 * puzzle-experience data, with the reward taken from the result set's puzzle result data. The
 * other director hooks return null or do nothing.
 */
using System.Collections.Generic;
using UnityEngine;


namespace MelriRia
{
	public class PuzzleSideExperienceDirector : ISideExperienceDirector
	{
		public PuzzleSideExperienceDirector()
		{
		}
		
		public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult)
		{
			List<ResultSymbolData> symbol = spinResult.resultSet.actualSymbolsArray.getResultSymbolsList();
			foreach (var data in symbol)
			{
				foreach (var sideExperience in data.sideExperiences)
				{
					if (sideExperience.type == SideExperienceDataType.PUZZLE_EXPERIENCE)
					{
						PuzzleSideExperienceSymbolData puzzleData = (PuzzleSideExperienceSymbolData)sideExperience;
						GameObject puzzlePieceObject = puzzleData.puzzlePieceObject; 
						// Stays 0 when the result set has no puzzle result data; if there are
						// several, the last one found sets the reward.
						long reward = 0;
						foreach (var result in spinResult.resultSet.GetSideExperiencesResultData())
						{
				
							if (result.type == SideExperienceDataType.PUZZLE_EXPERIENCE)
							{
								PuzzleSideExperienceResultData puzzleResult = (PuzzleSideExperienceResultData)result;
								reward = puzzleResult.reward;
							}
						}
						// Returns at the first puzzle symbol, so any later puzzle symbols in this
						// spin are ignored.
						return new PuzzleSideExperienceWin(puzzlePieceObject, puzzleData.puzzlePiece, puzzleData.puzzlePieceAtlas, reward);
					}
				}
			}
			return null;
		}
		
		public IWin getExperienceWinAfterLines(ISpinResult spinResult)
		{
			return null;
		}
		
		public void addExperienceDataToWin(ISpinResult spinResult, IWin win)
		{
		}
		
		public IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition)
		{
			return null;
		}
	}
}
