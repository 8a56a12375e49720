using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The Panda level-up screen with its close, collect and full-screen buttons (AIPlayer presses
	/// them).
	/// </summary>
	public class PandaLevelUpScreen : MonoBehaviour
	{
		public tk2dUIItem closeButton;
		public tk2dUIItem collectButton;
		public tk2dUIItem screenButton;
	}
}
