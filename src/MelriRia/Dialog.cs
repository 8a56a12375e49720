using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class Dialog : MonoBehaviour
	{
		public Action onButton1Press;
		public Action onButton2Press;
	}
}
