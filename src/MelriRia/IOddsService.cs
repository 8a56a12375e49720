using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public interface IOddsService
	{
		void IncrementSpin();
		void addSideExperienceParser(ISideExperienceOdds iSideExperienceOdds);
		OddsTypeData getCurrentOdds(SpinCounters spinCounters, bool flag);
		string getOddsId();
		FlyingSackData getSackOdds();
		void pollOdds(IPlayer iPlayer, int number);
	}
}
