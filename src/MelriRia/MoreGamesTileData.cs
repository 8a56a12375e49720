namespace MelriRia
{
	/// <summary>
	/// One "more games" tile from the server: its image and the store link it opens.
	/// </summary>
	public class MoreGamesTileData
	{
		public readonly string imageUrl;
		public readonly string link;

		public MoreGamesTileData(JSONObject tile)
		{
			imageUrl = tile.hasFieldOfType("image_url", JSONObject.Type.STRING) ? tile.GetField("image_url").str : string.Empty;
			link = tile.hasFieldOfType("link", JSONObject.Type.STRING) ? tile.GetField("link").str : string.Empty;
		}
	}
}
