using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class StarsExperienceGainAnimation : IExperienceGainAnimation
	{
		public StarsExperienceGainAnimation(Vector3 position, Transform transform, string text) { throw new NotImplementedException(); }

		public void ShowExperienceGainAnimation(float value, Action callback) { throw new NotImplementedException(); }
	}
}
