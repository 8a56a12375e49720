/*
 * Creates skeletons as children of this object. StartSpawn fills every spawn point once, and
 * SpawnItem later refills single holes. Each spawn picks a random prefab, sets it up with the
 * shared rise time and its hole index, starts its RiseAndDuck cycle and reports it through
 * itemGenerated.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia.Bonuses
{
    public class SkeletonSpawner : MonoBehaviour
    {
        public List<GameObject> itemPrefabs;
        public List<GameObject> spawnPoints;
        public float timeBetweenItems = 1.5f;
        public float timeToRiseOutOfGround = 1f;

        private Action<GameObject> _itemGenerated;
        private bool spawnItems = false;

        public void SpeedUp()
        {
            // Each call moves timeBetweenItems by 0.05 with no bound; thirty SpeedUp calls bring
            // the default 1.5 to about 0.
            timeBetweenItems -= 0.05f;
        }

        public void SpeedDown()
        {
            timeBetweenItems += 0.05f;
        }

        public void SpawnItem(int holeIndex, Vector3 spawnPosition)
        {
            
            var tmpPos = new Vector3(spawnPosition.x, spawnPosition.y, spawnPosition.z);

            var itemPrefab = itemPrefabs[UnityEngine.Random.Range(0, itemPrefabs.Count)];
            var item = Instantiate(itemPrefab);
            item.transform.parent = this.transform;
            var skeletonController = item.GetComponent<SkeletonController>();
            skeletonController.SetupSkeleton(tmpPos, timeToRiseOutOfGround,holeIndex);

            // The coroutine runs on this spawner rather than on the skeleton, so the skeleton's
            // isDestroyed flag is what ends it.
            var coroutine = StartCoroutine(skeletonController.RiseAndDuck());

            
            if(_itemGenerated != null) {
                _itemGenerated(item);
            }
        }

        public void StartSpawn(List<GameObject> _itemPrefabs)
        {
            spawnItems = true;

            for (int i = 0; i < spawnPoints.Count; i++) {
                // The list position becomes the holeIndex that crush compares with slam indices.
                SpawnItem(i, spawnPoints[i].transform.localPosition);
            }
        }

        public void StopSpawn()
        {
            spawnItems = false;
        }

        public void SetSpawnBoundries(float left, float right, float top, float bottom) { }

        public Action<GameObject> itemGenerated
        {
            get
            {
                return _itemGenerated;
            }

            set
            {
                _itemGenerated = value;
            }
        }
    }
}
