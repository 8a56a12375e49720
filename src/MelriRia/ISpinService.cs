using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public interface ISpinService
	{
		long LastWinAmount { get; }
		IPayTable getPayTable { get; }
		int lineNumberScoreFactor { get; set; }

		ISpinResult addBonusToSpinResult(int number);
		ISpinResult addFlyingSackToSpinResult(bool flag, long amount);
		ISpinResult addFreeSpinsToSpinResult(int number);
		void addInitialSideExperienceData(ResultSet resultSet);
		ISpinResult decreaseFreeSpinsFromSpinResult(int number);
		IGambleResult gamble(float value, long amount);
		int getCurrentFreeSpins();
		ResultSet getResultSet(int number, int number2);
		bool hasFollowUpSpin();
		bool isFollowUpSpinScatter();
		void setPlayer(IPlayer iPlayer);
		ISpinResult spin(int number, int number2);
	}
}
