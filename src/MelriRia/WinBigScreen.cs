using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class WinBigScreen : MonoBehaviour
	{
		public tk2dUIItem m_CloseButton;
	}
}
