using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Creates the displayer of the expanded-wilds experience for a machine (Machine).
	/// </summary>
	public class WildExpandedSideExperienceDisplayer
	{
		public static ISideExperienceDisplayer Create(GameObject parent, MachineSettings machineSettings) { throw new NotImplementedException(); }
	}
}
