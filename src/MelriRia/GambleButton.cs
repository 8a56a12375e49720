using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class GambleButton : MonoBehaviour
	{
		public tk2dUIItem UIButton;
		public Action onClick;

		public void DisableButton() { throw new NotImplementedException(); }
		public void EnableButton() { throw new NotImplementedException(); }
	}
}
