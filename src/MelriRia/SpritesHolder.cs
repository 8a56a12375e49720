using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Holds the sprites and particles of an effect prefab (Red Riding Hood's reel-stop highlight
	/// and jumping wild) so its animator can reach them.
	/// </summary>
	public class SpritesHolder : MonoBehaviour
	{
		public ParticleSystem[] particles;
		public tk2dSprite[] sprites;
	}
}
