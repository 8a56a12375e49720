using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// A machine's level-up screen: it shows the new level and its coin bonus, and closes through
	/// its close button; the machine loads its scene pack when it uses scenes.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class LevelUpScreen : AbstarctLevelUpScreen
	{
		public const string LEVEL_UP_SCREEN_SCENE_PACK = "LevelUpScreenScenePack";

		public tk2dUIItem closeButton;
		public tk2dTextMesh levelLabel;
		public tk2dTextMesh bonusLabel;

		void Awake()
		{
			screen = GetComponent<Screen>();
			closeButton.OnClick += onClosePressed;
		}

		public override void Construct(int newLevel, long bonusAmount, OnClose onCloseCallback)
		{
			base.Construct(newLevel, bonusAmount, onCloseCallback);
			levelLabel.text = Tools.getNumericFormatString(newLevel);
			bonusLabel.text = Tools.getNumericFormatString(bonusAmount);
		}

		/// <summary>
		/// A second press while the screen closes does nothing.
		/// </summary>
		private void onClosePressed()
		{
			closeButton.OnClick -= onClosePressed;
			screen.Close(() => { onCloseCallback(); });
		}
	}
}
