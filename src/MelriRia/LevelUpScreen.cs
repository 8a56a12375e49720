using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class LevelUpScreen : MonoBehaviour
	{
		public const string LEVEL_UP_SCREEN_SCENE_PACK = "LEVEL_UP_SCREEN_SCENE_PACK";

		public tk2dUIItem closeButton;
	}
}
