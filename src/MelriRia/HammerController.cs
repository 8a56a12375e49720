using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class HammerController : MonoBehaviour
	{
		public Action hammerFinishSlam;
		public Action<int> hammerStartSlam;

		public void LeaveScreen() { throw new NotImplementedException(); }
		public void SlamTarget(int number) { throw new NotImplementedException(); }
		public void resetHammerPosition() { throw new NotImplementedException(); }
	}
}
