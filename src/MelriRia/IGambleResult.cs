using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public interface IGambleResult
	{
		long bet { get; set; }
		long winAmount { get; set; }
	}
}
