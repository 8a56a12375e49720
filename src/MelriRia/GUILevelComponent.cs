using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia.GUI
{
	public class GUILevelComponent
	{
		public GUILevelComponent(tk2dUIProgressBar tk2dUIProgressBar, ITextComponent iTextComponent, ITextComponent iTextComponent2) { throw new NotImplementedException(); }
		public GUILevelComponent(tk2dUIProgressBar tk2dUIProgressBar, tk2dTextMesh tk2dTextMesh, tk2dTextMesh tk2dTextMesh2) { throw new NotImplementedException(); }

		public void setLevel(long level) { throw new NotImplementedException(); }
		public void setScore(long amount, int number) { throw new NotImplementedException(); }
	}
}
