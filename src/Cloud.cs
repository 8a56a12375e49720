using System;
using UnityEngine;

/// <summary>
/// One pickable cloud of a CloudRow in a bonus round: it raises onCloudPress when tapped, can be
/// enabled or disabled, and shows the amount it reveals once picked.
/// </summary>
public class Cloud : MonoBehaviour
{
	public Action<Cloud> onCloudPress;

	public void Disable() { throw new NotImplementedException(); }
	public void Display(int win) { throw new NotImplementedException(); }
	public void Enable() { throw new NotImplementedException(); }
	public void ShowSelected(bool isEnabled) { throw new NotImplementedException(); }
}
