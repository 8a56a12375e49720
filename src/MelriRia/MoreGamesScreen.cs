using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class MoreGamesScreen : MonoBehaviour
	{
		public Action OnClose;

		public void loadMoreGames(List<MoreGamesTileData> list, List<Texture2D> list2, Texture2D texture2D) { throw new NotImplementedException(); }
	}
}
