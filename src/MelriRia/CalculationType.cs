using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public enum CalculationType
	{
		NORMAL,
		LINES,
		WAYS,
		MATCH_ANY
	}
}
