using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// A line that draws itself along a path of points, segment by segment, in a color (the respin
	/// reel outline, the select-const-reel fire trail).
	/// </summary>
	public interface IAnimatedLineDrawer
	{
		void SetColor(Color color);
		void SetMovementPoints(Vector3[] points);
		void SetMovementSpeedPerSegment(float secondsPerSegment);
		void startMoving();
	}
}
