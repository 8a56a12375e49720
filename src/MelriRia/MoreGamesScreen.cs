using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The "more games" screen that shows the advertised games' tiles over a background.
	/// </summary>
	public class MoreGamesScreen : MonoBehaviour
	{
		public Action OnClose;

		public void loadMoreGames(List<MoreGamesTileData> tiles, List<Texture2D> textures, Texture2D background) { throw new NotImplementedException(); }
	}
}
