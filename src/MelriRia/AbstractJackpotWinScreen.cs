using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Base of the jackpot win screens (JackpotWinScreen): it shows winAmount and reports its
	/// close through OnScreenClose.
	/// </summary>
	public abstract class AbstractJackpotWinScreen : MonoBehaviour
	{
		public string resourceRequestTag;
		public long winAmount;

		private Action onClose;

		/// <summary>
		/// Opens the machine's "JackpotWinScreen" view under parent; onClose runs when the screen
		/// has closed.
		/// </summary>
		public static AbstractJackpotWinScreen Create(string machineTag, GameObject parent, long winAmount, Action onClose)
		{
			GameObject screenObject = Instantiate(ResourceManager.sharedManager.LoadPrefab("JackpotWinScreen", machineTag));
			screenObject.transform.parent = parent.transform;
			AbstractJackpotWinScreen screen = screenObject.GetComponent<AbstractJackpotWinScreen>();
			screen.resourceRequestTag = machineTag;
			screen.winAmount = winAmount;
			screen.onClose = onClose;
			screenObject.GetComponent<Screen>().onClose += (Screen closed) => { };
			return screen;
		}

		public virtual void OnScreenClose()
		{
			onClose();
		}
	}
}
