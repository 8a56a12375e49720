using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class BonusScreen : MonoBehaviour
	{
		public const string BONUS_SCREEN_PREFAB_NAME = "BONUS_SCREEN_PREFAB_NAME";
	}
}
