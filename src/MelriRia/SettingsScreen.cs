using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class SettingsScreen : MonoBehaviour
	{
		public static ISettingsScreen Create(string text, string text2, GameObject gameObject, IPlayer iPlayer, bool flag) { throw new NotImplementedException(); }
		public static ISettingsScreen CreateLobbySettings(string text, string text2, GameObject gameObject, IPlayer iPlayer, bool flag) { throw new NotImplementedException(); }
	}
}
