using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class WildDragonSideExperienceDisplayer
	{
		public static ISideExperienceDisplayer Create(GameObject gameObject, MachineSettings machineSettings, GameObject gameObject2, GameObject gameObject3) { throw new NotImplementedException(); }
	}
}
