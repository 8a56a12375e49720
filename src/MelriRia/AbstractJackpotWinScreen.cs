using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Base of the jackpot win screens (JackpotWinScreen): it shows winAmount and reports its
	/// close through OnScreenClose.
	/// </summary>
	public abstract class AbstractJackpotWinScreen : MonoBehaviour
	{
		public string resourceRequestTag;
		public long winAmount;

		/// <summary>
		/// Opens the jackpot win screen of a machine; onClose runs when the screen has closed.
		/// </summary>
		public static AbstractJackpotWinScreen Create(string machineTag, GameObject parent, long winAmount, Action onClose) { throw new NotImplementedException(); }
		public virtual void OnScreenClose() { throw new NotImplementedException(); }
	}
}
