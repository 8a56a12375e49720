using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The big-win screen; m_CloseButton closes it (AIPlayer presses it).
	/// </summary>
	public class WinBigScreen : MonoBehaviour
	{
		public tk2dUIItem m_CloseButton;
	}
}
