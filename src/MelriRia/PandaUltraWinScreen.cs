using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class PandaUltraWinScreen : MonoBehaviour
	{
		public tk2dUIItem _collectButton;
	}
}
