using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public enum CascadeType
	{
		NONE,
		NORMAL,
		NON_ADJACENT_PAY,
		MATCH_ANY,
		BURSTING
	}
}
