namespace MelriRia
{
	/// <summary>
	/// Names of the puzzle side experience's sounds, loaded under the puzzle bag's resource tag.
	/// </summary>
	public static class SoundId
	{
		public const string puzzleCompleteHuntItem = "puzzleCompleteHuntItem";
		public const string puzzleFadeOut = "puzzleFadeOut";
		public const string puzzleMoveToFrame = "puzzleMoveToFrame";
	}
}
