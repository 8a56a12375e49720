using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public static class APIFields
	{
		public const string tag = "tag";
	}
}
