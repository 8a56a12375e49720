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

		void Awake()
		{
			UIButton.OnClick += () => { if (onClick != null) onClick(); };
		}

		/// <summary>
		/// Hides the button: there is no win to gamble.
		/// </summary>
		public void DisableButton()
		{
			gameObject.SetActive(false);
		}

		/// <summary>
		/// Shows the button after a win.
		/// </summary>
		public void EnableButton()
		{
			gameObject.SetActive(true);
		}
	}
}
