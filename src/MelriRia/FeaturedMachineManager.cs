using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class FeaturedMachineManager
	{
		public static FeaturedMachineManager instance;
		public static bool wasDestroyed;

		public string FeaturedMachineName;
		public Action<string> onSuccess;

		public void getFeaturedMachineFromServer(Player player) { throw new NotImplementedException(); }
	}
}
