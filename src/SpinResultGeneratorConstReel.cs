using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MelriRia;

public class SpinResultGeneratorConstReel
{
	public const string WILD_VARIABLE = "WILD_VARIABLE";
}
