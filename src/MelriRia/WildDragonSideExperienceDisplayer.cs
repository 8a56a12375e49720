using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Creates the displayer of the Wild Dragon experience for a machine (Machine); it draws over
	/// the machine's background and symbols collection.
	/// </summary>
	public class WildDragonSideExperienceDisplayer
	{
		public static ISideExperienceDisplayer Create(GameObject parent, MachineSettings machineSettings, GameObject background, GameObject symbolsCollection) { throw new NotImplementedException(); }
	}
}
