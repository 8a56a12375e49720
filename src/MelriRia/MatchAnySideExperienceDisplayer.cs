using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Makes the displayer that shows the match-any side experience's wins on a machine.
	/// </summary>
	public class MatchAnySideExperienceDisplayer
	{
		public static ISideExperienceDisplayer Create(GameObject parent, MachineSettings machineSettings) { throw new NotImplementedException(); }
	}
}
