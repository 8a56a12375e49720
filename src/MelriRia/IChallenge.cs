using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public interface IChallenge
	{
		float ChallengeProgress { get; }
		bool IsChallengeComplete { get; }
		int accumulated { get; set; }

		void handleResultSet(ResultSet resultSet);
		void handleSpinResult(ISpinResult iSpinResult);
		void handleSpinResultOnBonusEnd(ISpinResult iSpinResult);
		void handleSpinResultOnFlyingSackEnd(ISpinResult iSpinResult);
	}
}
