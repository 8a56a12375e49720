/*
 * Holds one puzzle win: the reel's piece object, the bag item it unlocks, the atlas for the puzzle
 * image, and the win amount, all set once by the constructor. The displayer reads them through
 * getters. The side-win type is always PUZZLE_WIN and the win type is always SIDE_EXPERIENCE.
 */
using System.Collections.Generic;
using GameLogicCommunicationOnly.Constants;
using UnityEngine;

namespace MelriRia
{
    public class PuzzleSideExperienceWin : ISideExperienceWin
    {
        /**** Private Members *****/
        private GameObject puzzlePieceObject;
        /// <summary>
        /// The displayer reads this both as the payout and as the completion signal: a value above
        /// zero means this piece finishes the puzzle.
        /// </summary>
        private long       winAmount;
        private string     itemID;
        private string     atlasName;

        /// <summary>
        /// The constructor does not set this, so it stays null until the setter assigns it.
        /// </summary>
        private List<ISideExperienceResultData> sideExperienceResultData;

        public PuzzleSideExperienceWin(GameObject puzzlePiece, string itemID, string atlasName, long winAmount)
        {
            puzzlePieceObject = puzzlePiece;
            this.winAmount = winAmount;
            this.itemID = itemID;
            this.atlasName = atlasName;
        }

        public SIDE_WIN_TYPE getSideWinType()
        {
            return SIDE_WIN_TYPE.PUZZLE_WIN;
        }

        public WIN_TYPE getWinType()
        {
            return WIN_TYPE.SIDE_EXPERIENCE;
        }

        public long getWinAmount()
        {
            return winAmount;
        }

        public List<ISideExperienceResultData> SideExperienceResultData
        {
            get { return sideExperienceResultData; }
            set { sideExperienceResultData = value; }
        }

        public GameObject getPuzzlePieceObject()
        {
            return puzzlePieceObject;
        }

        public string getItemID()
        {
            return itemID;
        }

        public string getAtlasName()
        {
            return atlasName;
        }
    }
}
