using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class FreeSpinsContainer : IFreeSpinsContainer
	{
		public FreeSpinsContainer(GameObject gameObject, GameObject gameObject2, tk2dTextMesh tk2dTextMesh) { throw new NotImplementedException(); }

		public void playAddedFreeSpinsAnimation(int number, string text) { throw new NotImplementedException(); }
		public void setFreeSpins(int number) { throw new NotImplementedException(); }
		public void setPosition(Vector3 position) { throw new NotImplementedException(); }
		public bool shouldHideSpinButton { get; set; }
	}
}
