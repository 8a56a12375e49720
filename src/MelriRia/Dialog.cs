using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// A dialog shown by DialogManager; the caller sets what its first and second buttons do.
	/// </summary>
	public class Dialog : MonoBehaviour
	{
		public Action onButton1Press;
		public Action onButton2Press;
	}
}
