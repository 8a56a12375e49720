using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The hammer of the skeleton-smash bonus: it slams the hole of a given index (raising
	/// hammerStartSlam with it, then hammerFinishSlam), returns to its place and leaves at the end.
	/// </summary>
	public class HammerController : MonoBehaviour
	{
		public Action hammerFinishSlam;
		public Action<int> hammerStartSlam;

		/// <summary>
		/// The points the hammer strikes, by hole index.
		/// </summary>
		public List<Transform> targets;
		public float slamTime = 0.3f;
		public Vector3 leavePosition;

		private Vector3 restPosition;

		private void Awake()
		{
			restPosition = transform.localPosition;
		}

		/// <summary>
		/// Slides the hammer away to leavePosition.
		/// </summary>
		public void LeaveScreen()
		{
			Go.killAllTweensWithTarget(transform);
			transform.localPositionTo(slamTime * 2f, leavePosition);
		}

		/// <summary>
		/// Strikes the hole's target: hammerStartSlam on the way down, hammerFinishSlam on impact,
		/// then back to the resting place.
		/// </summary>
		public void SlamTarget(int holeIndex)
		{
			Go.killAllTweensWithTarget(transform);
			if (hammerStartSlam != null)
			{
				hammerStartSlam(holeIndex);
			}
			GoTween slam = transform.positionTo(slamTime, targets[holeIndex].position);
			slam.setOnCompleteHandler(tween =>
			{
				if (hammerFinishSlam != null)
				{
					hammerFinishSlam();
				}
				transform.localPositionTo(slamTime, restPosition);
			});
		}

		/// <summary>
		/// Puts the hammer back at its resting place, as it was when the bonus opened.
		/// </summary>
		public void resetHammerPosition()
		{
			Go.killAllTweensWithTarget(transform);
			transform.localPosition = restPosition;
		}
	}
}
