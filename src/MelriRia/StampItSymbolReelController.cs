/*
 * Reveals a number on a reel with Go tweens: a cover slides off, a blurred strip spins, then the
 * real number strip slides into place. setupRoutine puts the visuals back in the covered state
 * with both strips hidden. animateTo stores the caller's callback in onComplete and starts
 * DisplayNumberAnimation. The cover tween's completion starts the blurred chain, and the number
 * tween is created after a two-second wait. When the number tween completes, it either calls
 * onComplete directly or, with specialEffect, spawns an explosion and plays a scale pulse whose
 * end calls onComplete.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MelriRia;

namespace MelriRia
{
    public class StampItSymbolReelController : MonoBehaviour, ISymbolReelController
    {
        /// <summary>
        /// One clip is picked at random for each spin, so the list must hold at least one clip or
        /// the index lookup fails.
        /// </summary>
        public List<AudioClip> spinSounds;
        public GameObject numberReel;
        public GameObject blurredNumberReel;
        public GameObject abe;
        public ParticleSystem explosion;
        private Action innerCompletion;
        /// <summary>
        /// Distance between neighbouring numbers on the strips in local units; with the default
        /// 100, result 3 moves the number strip down 300.
        /// </summary>
        public float numberDiff = 100;

        public Action onComplete { get { return innerCompletion; } set { innerCompletion = value; } }

        /// <summary>
        /// Shows the reel covered: the cover up, both number reels hidden until the spin.
        /// </summary>
        public System.Collections.IEnumerator setupRoutine(int result)
        {
            abe.SetActive(true);
            blurredNumberReel.SetActive(false);
            numberReel.SetActive(false);
            yield return null;
        }

        /// <summary>
        /// Spins the reel to the result; onFinished is called at its end when notify is set.
        /// </summary>
        public void animateTo(int result, Action onFinished, bool notify)
        {
            // With notify false the stored callback is cleared, so a callback left over from an
            // earlier spin cannot fire at the end of this one.
            onComplete = notify ? onFinished : null;
            // specialEffect is passed as false here, so this path ends by calling onComplete
            // directly, with no explosion or pulse.
            StartCoroutine(DisplayNumberAnimation(result, false));
        }

        public System.Collections.IEnumerator DisplayNumberAnimation(int result, bool specialEffect)
        {
            int index = UnityEngine.Random.Range(0, spinSounds.Count);
            AudioSource postionSound = SoundManager.sharedManager().playEffectFromClip(spinSounds[index]);

            // The tween config will be cloned when passed into the chain collection below.
            GoTweenCollectionConfig _tweenConfig = new GoTweenCollectionConfig();
            _tweenConfig.iterations = 1;
            _tweenConfig.loopType = GoLoopType.RestartFromBeginning;

            // GOTween object
            GoTweenChain myChain = new GoTweenChain(_tweenConfig);

            // The blurred strip drops ten number spacings over 2.1 seconds (1000 units with
            // numberDiff 100), and the chain's handler hides it again at the end.
            GoTweenChain newPosition = myChain.append(blurredNumberReel.transform.localPositionTo(2.1f, new Vector3(blurredNumberReel.transform.localPosition.x, (blurredNumberReel.transform.localPosition.y) - 10 * (numberDiff), blurredNumberReel.transform.localPosition.z), false));
            // set handler for the entire chain
            myChain.setOnCompleteHandler((tween2) =>
            {

                blurredNumberReel.SetActive(false);

            });



            // GOTween object
            GoTweenChain myChain2 = new GoTweenChain();

            // Pulses the reel up to 1.4 and back to 1, 0.2 seconds each; this chain is played only
            // on the specialEffect path.
            GoTweenChain normalSize = myChain2.append(this.transform.scaleTo(.2f, new Vector3(1.4f, 1.4f, 1), false));
            GoTweenChain bigSize = myChain2.append(this.transform.scaleTo(.2f, new Vector3(1, 1, 1), false));

            // set handler for the entire chain
            myChain2.setOnCompleteHandler((tween2) =>
            {
                if (onComplete != null)
                    onComplete();
            });

            // The cover slides down one spacing in 0.3 seconds; its completion hides it, shows the
            // blurred strip and plays myChain, so the blurred spin always follows the cover.
            GoTween abominationGo = abe.transform.localPositionTo(.3f, new Vector3(abe.transform.localPosition.x, (abe.transform.localPosition.y) - 1 * (numberDiff), abe.transform.localPosition.z), false);
            abominationGo.easeType = GoEaseType.BackOut;

            //listen to the onComplete event
            abominationGo.setOnCompleteHandler((tween) =>
            {
                abe.SetActive(false);
                blurredNumberReel.SetActive(true);
                myChain.play();
            });

            // The number strip tween is created only after two seconds, so it overlaps the tail of
            // the blurred spin that began after the 0.3-second cover tween.
            yield return new WaitForSeconds(2f);

            // The target is measured from wherever the strip currently sits, so the strip moves
            // down result spacings from its present position.
            GoTween tweeGO = numberReel.transform.localPositionTo(2, new Vector3(numberReel.transform.localPosition.x, (numberReel.transform.localPosition.y) - result * (numberDiff), numberReel.transform.localPosition.z), false);
            tweeGO.easeType = GoEaseType.QuadOut;

            // listen for the onBegin event
            tweeGO.setOnBeginHandler((tween) =>
            {
                // The strip stays hidden from setupRoutine until this tween begins.
                numberReel.SetActive(true);

            });


            // handle the onComplete event
            tweeGO.setOnCompleteHandler((tween3) =>
            {
                if (specialEffect)
                {
                    // The explosion is parented to this reel at local x and y of zero, one unit
                    // lower in z than this reel's own local z.
                    ParticleSystem particleToInstance = Instantiate(explosion);
                    particleToInstance.transform.SetParent(this.transform);
                    particleToInstance.transform.localPosition = new Vector3(0, 0, this.transform.localPosition.z - 1);
                   
                    myChain2.play();
                }
                else
                {
                    if (onComplete != null)
                    {
                        onComplete();
                    }
                }

            });
        }

    }
}
