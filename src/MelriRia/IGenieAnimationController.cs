using System;
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// The genie side experience's animation (GenieAnimationController, FairyAnimationController) that
	/// changes the chosen symbols and calls back when done.
	/// </summary>
	public interface IGenieAnimationController
	{
		void RunGenieAnimation(List<Symbol> symbolsList, List<Symbol> allSymbolsList, Action onCompletion);
		void SetupGenie(MachineSettings machineSettings);
	}
}
