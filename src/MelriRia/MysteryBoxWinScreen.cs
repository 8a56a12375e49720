using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The screen that shows a mystery-box win on a machine and calls back when it closes.
	/// </summary>
	public class MysteryBoxWinScreen : MonoBehaviour
	{
		public static void Construct(string machineTag, long amount, GameObject parent, Action onClose) { throw new NotImplementedException(); }
	}
}
