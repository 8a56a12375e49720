using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public static class SLOT
	{
		public const string FREE_GAME_NAME = "FREE_GAME_NAME";
	}
}
