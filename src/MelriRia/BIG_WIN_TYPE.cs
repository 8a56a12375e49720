using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public enum BIG_WIN_TYPE
	{
		NONE,
		BIG_WIN,
		MEGA_WIN,
		ULTRA_WIN
	}
}
