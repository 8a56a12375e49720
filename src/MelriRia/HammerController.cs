using System;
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

		public void LeaveScreen() { throw new NotImplementedException(); }
		public void SlamTarget(int holeIndex) { throw new NotImplementedException(); }
		public void resetHammerPosition() { throw new NotImplementedException(); }
	}
}
