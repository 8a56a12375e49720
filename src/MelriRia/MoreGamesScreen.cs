using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The "more games" screen that shows the advertised games' tiles over a background; a tapped
	/// tile opens its game's store link.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class MoreGamesScreen : MonoBehaviour
	{
		public Action OnClose;
		public tk2dUIItem closeButton;
		public SpriteRenderer background;
		public GameObject tileTemplate;
		public Vector3 tileSpacing;

		void Awake()
		{
			closeButton.OnClick += onClosePress;
			tileTemplate.SetActive(false);
		}

		/// <summary>
		/// One tile a game, in the feed's order, each with its own image.
		/// </summary>
		public void loadMoreGames(List<MoreGamesTileData> tiles, List<Texture2D> textures, Texture2D background)
		{
			this.background.sprite = toSprite(background);
			for (int i = 0; i < tiles.Count && i < textures.Count; i++)
			{
				GameObject tile = (GameObject)Instantiate(tileTemplate, tileTemplate.transform.parent);
				tile.name = tileTemplate.name + (i + 1);
				tile.transform.localPosition = tileTemplate.transform.localPosition + tileSpacing * i;
				tile.GetComponent<SpriteRenderer>().sprite = toSprite(textures[i]);
				string link = tiles[i].link;
				tile.GetComponent<tk2dUIItem>().OnClick += delegate {
					Application.OpenURL(link);
				};
				tile.SetActive(true);
			}
		}

		private static Sprite toSprite(Texture2D texture)
		{
			return texture == null ? null : Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		}

		private void onClosePress()
		{
			GetComponent<Screen>().Close();
			if (OnClose != null)
			{
				OnClose();
			}
		}
	}
}
