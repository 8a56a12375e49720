using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class AdMobMediationEventManager : MonoBehaviour
	{
		public static void Create() { throw new NotImplementedException(); }
	}
}
