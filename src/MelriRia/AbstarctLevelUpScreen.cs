using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Base of the level-up screens (e.g. VideoPokerLevelUpController): it shows the new level and
	/// its coin bonus and calls onCloseCallback once the screen has closed.
	/// </summary>
	public abstract class AbstarctLevelUpScreen : MonoBehaviour
	{
		public delegate void OnClose();

		public long bonusAmount;
		public int newLevel;
		public OnClose onCloseCallback;
		public Screen screen;

		public virtual void Construct(int newLevel, long bonusAmount, OnClose onCloseCallback)
		{
			this.newLevel = newLevel;
			this.bonusAmount = bonusAmount;
			this.onCloseCallback = onCloseCallback;
		}

		/// <summary>
		/// Opens the level-up screen of a machine; onClose runs when the player closes it. With scenes
		/// the screen is the one the loaded scene holds, otherwise the machine's "LevelUpScreen" view.
		/// </summary>
		public static void Create(bool useScenesInsteadOfScreens, int newLevel, long bonusAmount, string machineTag, Action onClose)
		{
			AbstarctLevelUpScreen levelUpScreen;
			if (useScenesInsteadOfScreens)
			{
				levelUpScreen = FindObjectOfType<AbstarctLevelUpScreen>();
			}
			else
			{
				GameObject screenObject = Instantiate(ResourceManager.sharedManager.LoadPrefab("LevelUpScreen", machineTag));
				levelUpScreen = screenObject.GetComponent<AbstarctLevelUpScreen>();
			}
			levelUpScreen.Construct(newLevel, bonusAmount, () => { onClose(); });
		}
	}
}
