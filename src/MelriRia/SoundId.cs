using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public static class SoundId
	{
		public const string puzzleCompleteHuntItem = "puzzleCompleteHuntItem";
		public const string puzzleFadeOut = "puzzleFadeOut";
		public const string puzzleMoveToFrame = "puzzleMoveToFrame";
	}
}
