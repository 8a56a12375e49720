using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The flying-sack screen that Machine opens after a sack win: the sack flies, and the screen
	/// reports the amount and whether the player caught it.
	/// </summary>
	public interface IFlyingSackScreen
	{
		void StartMoving();
		void informAboutCoinTargetPosition(Vector3 winTextPosition);
		void setInitialCoinAmount(long winAmount, int totalBet);
		void setOnClosedAction(Action<long, bool> onFlyingSackEnd);
	}
}
