using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class SymbolSideBarConfiguration
	{
		public int goal;
		public float totalBetModifier;
	}
}
