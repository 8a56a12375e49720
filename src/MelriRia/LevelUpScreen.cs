using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The level-up screen's component; the machine loads its scene pack when it uses scenes, and
	/// the screen closes through its close button.
	/// </summary>
	public class LevelUpScreen : MonoBehaviour
	{
		public const string LEVEL_UP_SCREEN_SCENE_PACK = "LevelUpScreenScenePack";

		public tk2dUIItem closeButton;
	}
}
