using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public static class AdPlacementType
	{
		public const string EXIT = "EXIT";
		public const string LAUNCH = "LAUNCH";
	}
}
