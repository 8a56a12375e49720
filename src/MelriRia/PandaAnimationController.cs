/*
 * Plays Spine animations on track 0 of the attached skeleton: Start loops idle, and Win or Lose
 * replace it with a one-shot clip.
 */
using UnityEngine;
using Spine;

namespace MelriRia {
	public class PandaAnimationController : MonoBehaviour {

		private SkeletonAnimation css;
		// Use this for initialization
		void Start () {
			css = this.GetComponent<SkeletonAnimation>();
			TrackEntry track = css.state.SetAnimation(0, "idle", true);

		}

		public void Win() {
			TrackEntry track = css.state.SetAnimation(0, "win", false);
			// A delay of 0 queues idle to loop as soon as the clip ends; Lose does the same.
			TrackEntry track2 = css.state.AddAnimation(0, "idle", true, 0);
		}

		public void Lose() {
			TrackEntry track = css.state.SetAnimation(0, "lose", false);
			TrackEntry track2 = css.state.AddAnimation(0, "idle", true, 0);
		}

	}
}
