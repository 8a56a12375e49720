using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public static class L
	{
		public const string SPIN = "SPIN";
	}
}
