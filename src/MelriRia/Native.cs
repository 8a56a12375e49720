using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public static class Native
	{
		public static string GetString(e_LocalizationKeys e_localizationkeys) { throw new NotImplementedException(); }
	}
}
