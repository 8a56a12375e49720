using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public static class Localization
	{
		public static string GetValue(string text) { throw new NotImplementedException(); }
	}
}
