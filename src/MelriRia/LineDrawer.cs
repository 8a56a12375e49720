using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Draws an animated square through four corners around a reel, used by the scatter build-up
	/// executors.
	/// </summary>
	public class LineDrawer : MonoBehaviour
	{
		public void startSquareAnimation(Vector3 bottomLeft, Vector3 topLeft, Vector3 topRight, Vector3 bottomRight, float duration, int strokeWidth, bool reset, FireLineDrawEvent drawEvent) { throw new NotImplementedException(); }
		public void stopSquareAnimation() { throw new NotImplementedException(); }
	}
}
