/*
 * Marks one result symbol as holding a puzzle piece: the piece sprite name and its atlas name,
 * plus a slot for the spawned piece object.
 */
using UnityEngine;

namespace MelriRia
{
	public class PuzzleSideExperienceSymbolData : ISideExperienceSymbolData
	{
		public string puzzlePiece = string.Empty;
		public string puzzlePieceAtlas = string.Empty;
		/// <summary>
		/// Not set by the constructor, so it stays null until it is assigned after construction.
		/// </summary>
		public GameObject puzzlePieceObject;

		public PuzzleSideExperienceSymbolData(string puzzlePiece, string puzzlePieceAtlas)
		{
			this.puzzlePiece = puzzlePiece;
			this.puzzlePieceAtlas = puzzlePieceAtlas;
		}

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.PUZZLE_EXPERIENCE; }
		}
	}
}
