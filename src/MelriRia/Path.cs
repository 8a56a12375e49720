using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public static class Path
	{
		public const string competitionManagerPrefab = "competitionManagerPrefab";
	}
}
