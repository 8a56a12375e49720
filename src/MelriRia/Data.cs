using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public static class Data
	{
		// UNNAMED in census
		public class T_localizer
		{
			public string getText(string text) { throw new NotImplementedException(); }
		}

		public static T_localizer localizer;
	}
}
