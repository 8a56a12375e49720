using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// A projectile of the discus bonus (Discus) that DiscSpawner shoots; it reports flying by, leaving
	/// the screen and being destroyed.
	/// </summary>
	public interface IProjectile
	{
		Action<GameObject> onDestroyed { get; set; }
		Action<GameObject> onFlyBy { get; set; }
		Action<GameObject> onLeftScreen { get; set; }

		void Shoot(float speed, Vector3 direction, float whenToFireFlyBySound);
	}
}
