using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The Panda big-win screen; its collect button closes it (AIPlayer presses it).
	/// </summary>
	public class PandaBigWinScreen : MonoBehaviour
	{
		public tk2dUIItem _collectButton;
	}
}
