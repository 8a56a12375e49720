using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class LineDrawer : MonoBehaviour
	{
		public void startSquareAnimation(Vector3 position, Vector3 position2, Vector3 position3, Vector3 position4, float value, int number, bool flag, FireLineDrawEvent fireLineDrawEvent) { throw new NotImplementedException(); }
		public void stopSquareAnimation() { throw new NotImplementedException(); }
	}
}
