/*
 * Holds a single screen-name constant, the string "Stage", as a compile-time value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public static class StagesScreenNames
	{
		public const string Stage = "Stage";
	}
}
