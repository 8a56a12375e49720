using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public static class AnalyticsParamaters
	{
		public const string RaceIDParam = "RaceIDParam";
		public const string RaceSpinParamValue = "RaceSpinParamValue";
		public const string UnknownParamValue = "UnknownParamValue";
	}
}
