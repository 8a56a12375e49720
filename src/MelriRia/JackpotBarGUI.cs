using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class JackpotBarGUI : MonoBehaviour
	{
		public bool IsEligible;

		public void ChangeEligibilityStatus(bool flag) { throw new NotImplementedException(); }
	}
}
