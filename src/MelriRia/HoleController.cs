using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// A hole of the skeleton-smash bonus, with its index; clicked reports a tap on it.
	/// </summary>
	public class HoleController : MonoBehaviour, IClickableButton
	{
		public Action<GameObject> clicked;
		public int holeIndex;

		/// <summary>
		/// Reports the tap that the bonus's raycast found on this hole.
		/// </summary>
		public void Clicked()
		{
			if (clicked != null)
			{
				clicked(gameObject);
			}
		}
	}
}
