using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public static class SoundKey
	{
		public const string DEFAULT = "DEFAULT";
	}
}
