using System;
using UnityEngine;

/// <summary>
/// A label that shows a localised text, such as the head text of the AutoSpinButton.
/// </summary>
public class LocalisedText : MonoBehaviour
{
	public void SetText(string text) { throw new NotImplementedException(); }
}
