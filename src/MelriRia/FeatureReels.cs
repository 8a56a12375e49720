using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class FeatureReels
	{
		public string fetuareReelsTag;
		public int freeSpins;
		public List<string> symbolsToWild;
	}
}
