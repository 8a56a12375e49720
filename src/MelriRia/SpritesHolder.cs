using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class SpritesHolder : MonoBehaviour
	{
		public ParticleSystem[] particles;
		public tk2dSprite[] sprites;
	}
}
