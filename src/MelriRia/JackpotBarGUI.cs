using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The machine GUI's jackpot bar, which shows whether the current bet is eligible for the jackpot.
	/// </summary>
	public class JackpotBarGUI : MonoBehaviour
	{
		public bool IsEligible;

		public void ChangeEligibilityStatus(bool isEligible) { throw new NotImplementedException(); }
	}
}
