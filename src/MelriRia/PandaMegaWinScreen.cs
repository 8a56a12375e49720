using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The Panda mega-win screen; its collect button closes it (AIPlayer presses it).
	/// </summary>
	public class PandaMegaWinScreen : MonoBehaviour
	{
		public tk2dUIItem _collectButton;
	}
}
