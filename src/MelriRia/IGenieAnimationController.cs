using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public interface IGenieAnimationController
	{
		void RunGenieAnimation(List<Symbol> list, List<Symbol> list2, Action callback);
		void SetupGenie(MachineSettings machineSettings);
	}
}
