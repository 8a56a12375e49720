using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class ProgressiveJackpotsGUI : MonoBehaviour
	{
		public void setProgressiveJackpotAmount(eJackpotType eJackpotType, long amount) { throw new NotImplementedException(); }
		public void setProgressiveJackpotStatus(eJackpotType eJackpotType, bool flag) { throw new NotImplementedException(); }
	}
}
