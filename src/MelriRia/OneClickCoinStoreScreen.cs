using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The one-click coin store that CoinStoreManager opens when the store type is one-click, drawn
	/// with the store's downloaded background and selector textures.
	/// </summary>
	public class OneClickCoinStoreScreen : MonoBehaviour
	{
		public static ICoinStoreScreen Create(string resourceRequestTag, GameObject parent, Texture2D backgroundTexture, Texture2D selectorTexture) { throw new NotImplementedException(); }
	}
}
