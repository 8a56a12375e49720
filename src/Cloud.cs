using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MelriRia;

public class Cloud : MonoBehaviour
{
	public Action<Cloud> onCloudPress;

	public void Disable() { throw new NotImplementedException(); }
	public void Display(int number) { throw new NotImplementedException(); }
	public void Enable() { throw new NotImplementedException(); }
	public void ShowSelected(bool flag) { throw new NotImplementedException(); }
}
