using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public interface IProjectile
	{
		Action<GameObject> onDestroyed { get; set; }
		Action<GameObject> onFlyBy { get; set; }
		Action<GameObject> onLeftScreen { get; set; }

		void Shoot(float value, Vector3 position, float value2);
	}
}
