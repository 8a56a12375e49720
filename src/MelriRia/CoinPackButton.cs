using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class CoinPackButton : MonoBehaviour
	{
		public string coinPackID;

		public void setCoinPackID(string text) { throw new NotImplementedException(); }
		public void setDisplay(string text, string text2, string text3, string text4) { throw new NotImplementedException(); }
		public void setIsSelected(bool flag) { throw new NotImplementedException(); }
	}
}
