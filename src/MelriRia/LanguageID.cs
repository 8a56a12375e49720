using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class LanguageID
	{
		public static string getPublishedKey(string text) { throw new NotImplementedException(); }
	}
}
