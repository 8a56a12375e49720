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

		/// <summary>
		/// Shows the filled part: the sprite is clipped to the progress along the orientation.
		/// </summary>
		void LateUpdate()
		{
			clippedSprite.ClipRect = orientation == Orientation.VERTICAL ? new Rect(0f, 0f, 1f, progress) : new Rect(0f, 0f, progress, 1f);
		}
	}
}
