/*
 * Drives one skeleton that pops out of a hole. SetupSkeleton hides it below its rest position,
 * RiseAndDuck raises and lowers it again and again, and crush squashes it if its hole is hit while
 * it is up. isActive marks the window in which a hit counts, and isDestroyed ends the cycle. Once
 * crushed, the skeleton spawns smoke, reports destroyed(holeIndex, gameObject) and removes itself
 * a second later. SetupSkeleton must run before RiseAndDuck.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia.Bonuses
{
    public class SkeletonController : MonoBehaviour
    {
        public Action<int, GameObject> destroyed;
        public int holeIndex;
        public Vector3 originalPosition;
        private Vector3 hideLocation;
        public GameObject hitSmoke;

        private float timeToRiseOutOfGround = 1;
        private bool isActive;
        private bool rise;
        private bool isDestroyed;

        public void SetupSkeleton(Vector3 originalPosition, float timeToRiseOutOfGround, int holeIndex)
        {
            this.originalPosition = originalPosition;

            this.timeToRiseOutOfGround = timeToRiseOutOfGround;

            this.holeIndex = holeIndex;

            // Bounds are read before the y-scale is zeroed below, because afterwards extents.y
            // would be 0. For example, originalPosition.y = 2 and extents.y = 0.5 give a hidden y
            // of 1.5.
            var hideLocY = (originalPosition.y - GetComponent<SpriteRenderer>().bounds.extents.y);
            
            hideLocation = new Vector3(originalPosition.x, hideLocY, originalPosition.z);

            transform.localScale = new Vector3(1f, 0f, 1f);

            transform.localPosition = hideLocation;
        }

        public IEnumerator RiseAndDuck()
        {
            while (!isDestroyed)
            {
                yield return new WaitForSeconds((float)UnityEngine.Random.Range(0.3f,2f));
                
                if (!isDestroyed)
                {
                    // Hits count from here until the duck step. That step comes
                    // timeToRiseOutOfGround plus 0 to 2 seconds later: with the default of 1, the
                    // window lasts 1 to 3 seconds.
                    isActive = true;
                    
                    var t = this.transform.scaleTo(timeToRiseOutOfGround / 2.5f, Vector3.one);

                    GoTween tween = transform.localPositionTo(timeToRiseOutOfGround, originalPosition);

                    tween.easeType = GoEaseType.BounceOut;
                }
                yield return new WaitForSeconds(timeToRiseOutOfGround + UnityEngine.Random.Range(0f,2f));

                if (!isDestroyed)
                {
                    isActive = false;

                    var t = this.transform.scaleTo(timeToRiseOutOfGround / 2f, new Vector3(1f, 0f, 1f));

                    GoTween tween = transform.localPositionTo(timeToRiseOutOfGround / 2.5f, hideLocation);
                }
                yield return new WaitForSeconds(timeToRiseOutOfGround + UnityEngine.Random.Range(0f, 1f));
            }
        }

        public void Stop()
        {
            isActive = false;
            StopCoroutine(RiseAndDuck());
            // Setting isDestroyed keeps RiseAndDuck from raising the skeleton again and ends its
            // loop at the next check.
            isDestroyed = true;
            GoTween t = this.transform.scaleTo(timeToRiseOutOfGround / 2, new Vector3(1f, 0f, 1f));
            GoTween tween = transform.localPositionTo(timeToRiseOutOfGround / 2.5f, hideLocation);
        }

        public void crush(int index)
        {
            if(!isDestroyed && index == holeIndex)
            {
                // A hit on the right hole is ignored while the skeleton is hidden or ducking.
                if (isActive)
                {
                    isActive = false;
                    StopCoroutine(RiseAndDuck());
                    isDestroyed = true;
                    StartCoroutine(crushSkelly());
                }
            }
        }

        IEnumerator crushSkelly()
        {
            
            yield return new WaitForSeconds(0.3f);
            // This is measured from the current position and bounds, so the squash sinks the
            // skeleton by half its present height.
            float hideLocY = (this.transform.localPosition.y - GetComponent<SpriteRenderer>().bounds.extents.y);

            Vector3 hideLocationCrush = new Vector3(this.transform.localPosition.x, hideLocY, this.transform.localPosition.z);

            var scaleTween = this.transform.scaleTo(timeToRiseOutOfGround / 3f, new Vector3(this.transform.localScale.x, 0f,
                this.transform.localScale.z));
            GoTween tween = transform.localPositionTo(timeToRiseOutOfGround / 3.5f, hideLocationCrush);

            tween.setOnCompleteHandler((TweenTest) =>
            {
                GameObject hitSmokeClone = Instantiate(hitSmoke);
                hitSmokeClone.transform.parent = this.transform.parent;
                hitSmokeClone.transform.localPosition = new Vector3(hideLocationCrush.x, hideLocationCrush.y,hideLocationCrush.z - 3f);

                hitSmokeClone.GetComponent<ParticleSystem>().Play();

                // A destroyed subscriber must exist here; SkeletonSmashBonus attaches one to every
                // spawned skeleton.
                destroyed(holeIndex,gameObject);
                Destroy(gameObject,1f);
            });

            Go.addTween(scaleTween);
            Go.addTween(tween);
        }

        private void OnDestroy()
        {
            // Stops any rise, duck or crush tweens still targeting this transform.
            Go.killAllTweensWithTarget(transform);
        }
    }
}
