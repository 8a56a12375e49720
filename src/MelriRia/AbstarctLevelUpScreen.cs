using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Base of the level-up screens (e.g. VideoPokerLevelUpController): it shows the new level and
	/// its coin bonus and calls onCloseCallback once the screen has closed.
	/// </summary>
	public abstract class AbstarctLevelUpScreen : MonoBehaviour
	{
		public delegate void OnClose();

		public long bonusAmount;
		public int newLevel;
		public OnClose onCloseCallback;
		public Screen screen;

		public virtual void Construct(int newLevel, long bonusAmount, OnClose onCloseCallback)
		{
			this.newLevel = newLevel;
			this.bonusAmount = bonusAmount;
			this.onCloseCallback = onCloseCallback;
		}

		/// <summary>
		/// Opens the level-up screen of a machine; onClose runs when the player closes it.
		/// </summary>
		public static void Create(bool useScenesInsteadOfScreens, int newLevel, long bonusAmount, string machineTag, Action onClose) { throw new NotImplementedException(); }
	}
}
