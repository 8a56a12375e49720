using System;
using System.Collections;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The popup over the reels that counts a respin experience's spins: first spin, spins left
	/// (numOfSpinsLeft) and last spin, each run as a coroutine (FieryPhoenixRespinAnimationController).
	/// </summary>
	public class RespinPopup : MonoBehaviour
	{
		public int numOfSpinsLeft;

		public IEnumerator runFirstSpinAnimation() { throw new NotImplementedException(); }
		public IEnumerator runLastSpinAnimation() { throw new NotImplementedException(); }
		public IEnumerator runSpinsLeftAnimation() { throw new NotImplementedException(); }
	}
}
