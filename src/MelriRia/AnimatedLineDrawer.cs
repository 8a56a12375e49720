using System.Collections;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// A line drawn along points, segment by segment: the object travels the path and its
	/// particle system leaves the trail, in the line's color (the respin reel outline, the
	/// select-const-reel fire trail, whose animation controller stops builtInParticleSystem when
	/// the trail is cut short). At the path's end the object is destroyed.
	/// </summary>
	public class AnimatedLineDrawer : MonoBehaviour, IAnimatedLineDrawer
	{
		public ParticleSystem builtInParticleSystem;

		private Vector3[] points = new Vector3[0];
		private float secondsPerSegment;

		public void SetColor(Color color)
		{
			if (builtInParticleSystem != null)
			{
				builtInParticleSystem.startColor = color;
			}
		}

		public void SetMovementPoints(Vector3[] points)
		{
			this.points = points;
		}

		public void SetMovementSpeedPerSegment(float secondsPerSegment)
		{
			this.secondsPerSegment = secondsPerSegment;
		}

		public void startMoving()
		{
			StartCoroutine(moveAlongPoints());
		}

		private IEnumerator moveAlongPoints()
		{
			for (int i = 1; i < points.Length; i++)
			{
				for (float elapsed = 0; elapsed < secondsPerSegment; elapsed += Time.deltaTime)
				{
					transform.position = Vector3.Lerp(points[i - 1], points[i], elapsed / secondsPerSegment);
					yield return null;
				}
				transform.position = points[i];
			}
			// The line has been drawn: it leaves with its trail.
			Destroy(gameObject);
		}
	}
}
