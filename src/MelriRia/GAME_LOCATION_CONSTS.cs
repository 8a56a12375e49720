using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public static class GAME_LOCATION_CONSTS
	{
		public const string MACHINE_LOCATION = "MACHINE_LOCATION";
	}
}
