using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public static class LanguageConstants
	{
		public const string META_REEL = "META_REEL";
	}
}
