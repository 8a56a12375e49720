namespace MelriRia
{
	/// <summary>
	/// Shared message texts (the error logged when a displayer is given a win that is not a side
	/// experience win).
	/// </summary>
	public static class TextTableSharedUtils
	{
		public const string TEXT_ERROR_WIN_NOT_A_SIDE_EXPERIENCE_WIN = "the win is not a side experience win";
	}
}
