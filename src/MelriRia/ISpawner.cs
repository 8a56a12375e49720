using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public interface ISpawner
	{
		Action<GameObject> itemGenerated { get; set; }

		void SetSpawnBoundries(float value, float value2, float value3, float value4);
		void SpeedUp();
		void StartSpawn(List<GameObject> list);
		void StopSpawn();
	}
}
