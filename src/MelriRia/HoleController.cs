using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// A hole of the skeleton-smash bonus, with its index; clicked reports a tap on it.
	/// </summary>
	public class HoleController : MonoBehaviour
	{
		public Action<GameObject> clicked;
		public int holeIndex;
	}
}
