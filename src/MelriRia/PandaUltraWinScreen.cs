using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The Panda ultra-win screen; its collect button closes it (AIPlayer presses it).
	/// </summary>
	public class PandaUltraWinScreen : MonoBehaviour
	{
		public tk2dUIItem _collectButton;
	}
}
