using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class ProgressBar : MonoBehaviour
	{
		public tk2dClippedSprite clippedSprite;
		public Orientation orientation;
		public float progress;
	}
}
