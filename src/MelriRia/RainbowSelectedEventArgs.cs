using System;

namespace MelriRia
{
	/// <summary>
	/// The arguments of RainbowScript.RainbowSelected: the index of the picked rainbow.
	/// </summary>
	public class RainbowSelectedEventArgs : EventArgs
	{
		public int RainbowIndex;
	}
}
