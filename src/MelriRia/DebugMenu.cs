using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The machine's debug menu; during a bonus round it offers a button that skips the bonus
	/// screen.
	/// </summary>
	public class DebugMenu : MonoBehaviour
	{
		public Screen bonusScreen;
		public tk2dUIItem skipBonusButton;
		public GameObject menu;

		public void SkipBonusButtonState(bool isEnabled)
		{
			skipBonusButton.enabled = isEnabled;
		}

		public void hideMenuState(bool hide)
		{
			menu.SetActive(!hide);
		}
	}
}
