namespace MelriRia
{
	/// <summary>
	/// Field names of the game's server requests. "tag" picks the action of the race route
	/// (getInfo, update, reward).
	/// </summary>
	public static class APIFields
	{
		public const string tag = "tag";
	}
}
