using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MelriRia;

public class LocalisedText : MonoBehaviour
{
	public void SetText(string text) { throw new NotImplementedException(); }
}
