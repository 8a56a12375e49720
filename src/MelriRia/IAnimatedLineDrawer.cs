using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public interface IAnimatedLineDrawer
	{
		void SetColor(Color color);
		void SetMovementPoints(Vector3[] vector3s);
		void SetMovementSpeedPerSegment(float value);
		void startMoving();
	}
}
