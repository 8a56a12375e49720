using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

namespace MelriRia.GUI
{
	public class GUIBalanceComponent
	{
		public static GUIBalanceComponent Create(ITextComponent iTextComponent, GameObject gameObject) { throw new NotImplementedException(); }
		public static GUIBalanceComponent Create(tk2dTextMesh tk2dTextMesh, GameObject gameObject) { throw new NotImplementedException(); }
		public static GUIBalanceComponent Create(TextMeshPro textMeshPro, GameObject gameObject) { throw new NotImplementedException(); }
		public void addToDisplayedBalance(long amount) { throw new NotImplementedException(); }
		public void setBalance(long amount, float value) { throw new NotImplementedException(); }
		public void setImmediate(long amount) { throw new NotImplementedException(); }
	}
}
