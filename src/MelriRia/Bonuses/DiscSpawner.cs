/*
 * Spawns randomly chosen prefab copies as projectiles on a timer. StartSpawn takes the prefab list
 * and starts a loop that spawns one item and then waits timeBetweenItems, repeating until
 * StopSpawn clears the flag. Call SetSpawnBoundries before spawning, because positions are drawn
 * between those borders. Each spawn is parented here, placed at a random local x and y, given a
 * random tilt and one of two yaw turns, and reported through itemGenerated. It is then shot in a
 * direction picked to match that turn.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

namespace MelriRia.Bonuses
{
    public class DiscSpawner : MonoBehaviour, ISpawner
    {
        /// <summary>
        /// The z of this object plus 300 is passed to each projectile as its fly-by threshold.
        /// </summary>
        public GameObject cameraObject;
        public float timeBetweenItems = 1.5f;
        public float projectileSpeed = 600;

        /// <summary>
        /// Prefabs set by StartSpawn; one is picked at random per spawn, so the list must be
        /// non-empty.
        /// </summary>
        private List<GameObject> itemsList;

        private System.Action<GameObject> iItemGenerated;
        private bool spawnTime;
        private float leftBorder;
        private float rightBorder;
        private float topBorder;
        private float bottonBorder;

        public System.Action<GameObject> itemGenerated
        {
            get
            {
                return iItemGenerated;
            }
            set
            {
                iItemGenerated = value;
            }
        }

        /// <summary>
        /// Each call multiplies the speed by 1.05 and cuts the interval by 0.05 s, e.g. 600 becomes
        /// 630 and 1.5 s becomes 1.45 s. SpeedDown followed by SpeedUp gives 600 to 570 to 598.5,
        /// not the starting value.
        /// </summary>
        public void SpeedUp()
        {
            projectileSpeed *= 1.05f;
            timeBetweenItems -= 0.05f;
        }

        public void SpeedDown()
        {
            projectileSpeed *= 0.95f;
            timeBetweenItems += 0.05f;
        }

        public void SpawnItem()
        {
            // Integer Range excludes the maximum, so any index from 0 to Count-1 can be picked.
            GameObject item = itemsList[UnityEngine.Random.Range(0, itemsList.Count)];
            GameObject spawned = Instantiate<GameObject>(item);
            spawned.transform.SetParent(transform);
            float posX = UnityEngine.Random.Range(leftBorder, rightBorder);
            float posY = UnityEngine.Random.Range(topBorder, bottonBorder);
            // Two yaw offsets; the one picked also selects the direction range below.
            int[] avaiableRotations = { 135, 235 };
            int rotating = avaiableRotations[UnityEngine.Random.Range(0, avaiableRotations.Length)];
            // Integer Range gives a tilt of 10 to 69 degrees, added to the child's x rotation.
            float spinMove = (float)UnityEngine.Random.Range(10, 70);
            spawned.transform.localPosition = new Vector3(posX, posY, spawned.transform.localPosition.z);
            // Only the first child is rotated; the spawned root keeps its own rotation.
            Transform spriteTemp = spawned.gameObject.transform.GetChild(0);
            spriteTemp.eulerAngles = new Vector3(spriteTemp.eulerAngles.x + spinMove, spriteTemp.eulerAngles.y + rotating, spriteTemp.eulerAngles.z);
            // The listener gets the item before it is shot, so it can attach callbacks first.
            if (iItemGenerated != null)
            {
                iItemGenerated(spawned);
            }
            // Starts at (1,1,1), and only x and y are replaced, so z stays 1. With a mover that
            // subtracts the direction, like Discus, the projectile travels toward -z.
            Vector3 direction = Vector3.one;
            // With yaw 135, x is 0.13 to 0.23; otherwise x is -0.1 to -0.05. In both cases y stays
            // within ±0.03.
            if (rotating == 135)
            {
                direction.x = UnityEngine.Random.Range(0.13f, 0.23f);
                direction.y = UnityEngine.Random.Range(-0.03f, 0.03f);
            }
            else
            {
                direction.x = UnityEngine.Random.Range(-0.1f, -0.05f);
                direction.y = UnityEngine.Random.Range(-0.03f, 0.03f);
            }
            spawned.GetComponent<IProjectile>().Shoot(projectileSpeed, direction, cameraObject.transform.position.z + 300f);
        }

        public void StartSpawn(List<GameObject> itemPrefabs)
        {
            itemsList = itemPrefabs;
            spawnTime = true;
            StartCoroutine(startSpawning());
        }

        /// <summary>
        /// Only clears the flag; the loop exits after its current wait, and items already spawned
        /// are left in place.
        /// </summary>
        public void StopSpawn()
        {
            spawnTime = false;
        }

        public void SetSpawnBoundries(float left, float right, float top, float bottom)
        {
            leftBorder = left;
            rightBorder = right;
            topBorder = top;
            bottonBorder = bottom;
        }

        /// <summary>
        /// Spawns immediately, then waits. The interval is read again on each pass, so SpeedUp and
        /// SpeedDown take effect at the next wait.
        /// </summary>
        private IEnumerator startSpawning()
        {
            while (spawnTime)
            {
                SpawnItem();
                yield return new WaitForSeconds(timeBetweenItems);
            }
        }
    }
}
