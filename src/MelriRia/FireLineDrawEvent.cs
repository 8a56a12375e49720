using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public enum FireLineDrawEvent
	{
		FIRE_LINE_DRAW_SCATTER_BUILDUP
	}
}
