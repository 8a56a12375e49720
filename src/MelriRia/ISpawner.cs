using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The discus bonus's item spawner (DiscSpawner): spawns items from prefabs inside its bounds and
	/// reports each generated item.
	/// </summary>
	public interface ISpawner
	{
		Action<GameObject> itemGenerated { get; set; }

		void SetSpawnBoundries(float left, float right, float top, float bottom);
		void SpeedUp();
		void StartSpawn(List<GameObject> itemPrefabs);
		void StopSpawn();
	}
}
