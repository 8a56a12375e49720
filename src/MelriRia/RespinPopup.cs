using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class RespinPopup : MonoBehaviour
	{
		public int numOfSpinsLeft;

		public string runFirstSpinAnimation() { throw new NotImplementedException(); }
		public string runLastSpinAnimation() { throw new NotImplementedException(); }
		public string runSpinsLeftAnimation() { throw new NotImplementedException(); }
	}
}
