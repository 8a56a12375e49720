using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class LobbyBannersHandler
	{
		public static void getBannersPath(Player player) { throw new NotImplementedException(); }
	}
}
