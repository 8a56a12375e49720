using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The machine's display of its progressive jackpots: each jackpot's amount, and whether the
	/// current bet makes it active (MachineGUI).
	/// </summary>
	public class ProgressiveJackpotsGUI : MonoBehaviour
	{
		public void setProgressiveJackpotAmount(eJackpotType jackpotType, long amount) { throw new NotImplementedException(); }
		public void setProgressiveJackpotStatus(eJackpotType jackpotType, bool isActive) { throw new NotImplementedException(); }
	}
}
