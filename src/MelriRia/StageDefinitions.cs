using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public static class StageDefinitions
	{
		public const string DucesWildStage = "DucesWildStage";
		public const string JacksOrBetterStage = "JacksOrBetterStage";
	}
}
