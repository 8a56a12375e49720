using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// A bar filled by a clipped sprite: progress runs from 0 (empty) to 1 (full) along the
	/// orientation (challenge, consecutive-wins and symbol side bars).
	/// </summary>
	public class ProgressBar : MonoBehaviour
	{
		public tk2dClippedSprite clippedSprite;
		public Orientation orientation;
		public float progress;
	}
}
