using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The scale animation of an arrow of the bonanza trail's sliding menu; BonanzaSlidingMenu
	/// turns it on and off with the component's enabled flag.
	/// </summary>
	public class BonanzaTrailBottomMenuScaleAnimation : MonoBehaviour
	{
	}
}
