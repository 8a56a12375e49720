using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class WildExpandedSideExperienceDisplayer
	{
		public static ISideExperienceDisplayer Create(GameObject gameObject, MachineSettings machineSettings) { throw new NotImplementedException(); }
	}
}
