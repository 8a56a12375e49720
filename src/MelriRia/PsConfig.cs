using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public static class PsConfig
	{
		public static class PARTICLE_OPTIONS
		{
			public const string STICKY_WILD_PARTICLE = "STICKY_WILD_PARTICLE";
		}

		public static class SHAPES_OPTIONS
		{
			public const string line = "line";
		}
	}
}
