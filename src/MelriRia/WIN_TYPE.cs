using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public enum WIN_TYPE
	{
		LINE,
		SCATTER,
		BONUS,
		BIG_WIN,
		LEVEL_UP,
		JACKPOT,
		FLYING_SACK,
		MYSTERY_BOX,
		SIDE_EXPERIENCE
	}
}
