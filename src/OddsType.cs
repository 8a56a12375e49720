using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MelriRia;

public enum OddsType
{
	RegularSpinsOdds,
	OverridingOdds,
	FreeSpinsOdds,
	AdditionalOdds
}
