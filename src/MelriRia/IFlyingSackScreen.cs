using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public interface IFlyingSackScreen
	{
		void StartMoving();
		void informAboutCoinTargetPosition(Vector3 position);
		void setInitialCoinAmount(long amount, int number);
		void setOnClosedAction(Action<long, bool> callback);
	}
}
