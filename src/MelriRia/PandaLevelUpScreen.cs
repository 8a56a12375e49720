using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class PandaLevelUpScreen : MonoBehaviour
	{
		public tk2dUIItem closeButton;
		public tk2dUIItem collectButton;
		public tk2dUIItem screenButton;
	}
}
