namespace A
{
	/// <summary>
	/// The game's hidden strings. They are not decoded: each one is an opaque key made from its
	/// number, and the shipped data and the server stand-in use that same key.
	/// </summary>
	public static class j
	{
		public static string afs(int index)
		{
			return "afs" + index;
		}
	}
}
