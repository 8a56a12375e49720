using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class SettingsController
	{
		// UNNAMED in census
		public class T_data
		{
			public string emailRxPattern;
		}

		public T_data data;

		public static SettingsController sharedInstance() { throw new NotImplementedException(); }
	}
}
