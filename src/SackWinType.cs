using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MelriRia;

public enum SackWinType
{
	NONE,
	SMALL,
	BIG
}
