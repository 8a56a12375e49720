using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The machine GUI's gamble button: it raises onClick when tapped, and MachineGUI enables and
	/// disables it.
	/// </summary>
	public class GambleButton : MonoBehaviour
	{
		public tk2dUIItem UIButton;
		public Action onClick;

		public void DisableButton() { throw new NotImplementedException(); }
		public void EnableButton() { throw new NotImplementedException(); }
	}
}
