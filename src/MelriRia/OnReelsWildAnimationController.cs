/*
 * Stamps a marker onto a list of reel symbols in random order. RunAnimation shuffles the list in
 * place, then for each symbol creates a stamp over its sprite, starts the stamp's animation and
 * waits 0.1 seconds, while a particle effect and a sound run alongside. onFinishedNumberAnimation
 * counts the completed stamp animations. When no pending ones remain, it hands every stamp to its
 * reel, removes the particle effect and calls the stored completion callback. Setup must run
 * first, since it creates the stamp list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class OnReelsWildAnimationController : MonoBehaviour
    {
        /// <summary>
        /// Pairs a stamp object with the reel it is handed to once all stamp animations finish.
        /// </summary>
        struct Stamp
        {
            readonly GameObject stampObject;
            readonly Reel reel;

            public Stamp(GameObject stampObject, Reel reel)
            {
                this.stampObject = stampObject;
                this.reel = reel;
            }

            public GameObject StampObject { get { return stampObject; } }
            public Reel Reel { get { return reel; } }
        }

        public GameObject StampPrefab;
        public ParticleSystem flutterStamp;
        public AudioClip tigerSound;

        System.Action onFinishCallback;
        private ParticleSystem flutterStampInstance;
        /// <summary>
        /// Number of stamps whose animation has started but not yet reported completion.
        /// </summary>
        private int animationFinishCounter = 0;
        private List<Stamp> stampsList;

        public void Setup(MachineSettings machineSettings)
        {
            stampsList = new List<Stamp>();
        }


        public IEnumerator RunAnimation(List<OnReelsWildSymbolData> symbolsSideExperienceData, System.Action onCompletion)
        {
            stampsList.Clear();

            flutterStampInstance = (ParticleSystem)Instantiate(flutterStamp);
            flutterStampInstance.Play();

            AudioSource currentAudioSource = SoundManager.sharedManager().playEffectFromClip(tigerSound);

            // In-place Fisher–Yates shuffle: Random.Range excludes its upper bound, so index i is
            // swapped with a random index from i to Count - 1. The caller's list is reordered too.
            for (int i = 0; i < symbolsSideExperienceData.Count; i++)
            {
                OnReelsWildSymbolData temp = symbolsSideExperienceData[i];
                int randomIndex = Random.Range(i, symbolsSideExperienceData.Count);
                symbolsSideExperienceData[i] = symbolsSideExperienceData[randomIndex];
                symbolsSideExperienceData[randomIndex] = temp;
            }

            for (int i = 0; i < symbolsSideExperienceData.Count; i++)
            {
                // Stops the particle effect for the last three stamps: with 5 symbols, i = 2 gives
                // 5 - 5 = 0, so i = 2, 3 and 4 call Stop.
                if(symbolsSideExperienceData.Count - (i + 3) <= 0)
                {
                    flutterStampInstance.Stop();
                }

                OnReelsWildSymbolData onReelsWildSymbol = symbolsSideExperienceData[i];

                float distanceBetweenStampAndSymbol = 0.032f;

                GameObject stampObject = Instantiate(StampPrefab);
                // The stamp is parented to the symbol and placed at its tk2dSprite's position,
                // 0.032 lower in z.
                stampObject.gameObject.transform.SetParent(onReelsWildSymbol.Symbol.transform);

                GameObject tk2D = onReelsWildSymbol.Symbol.GetComponentInChildren<tk2dSprite>().gameObject;
                stampObject.gameObject.transform.position = new Vector3(tk2D.transform.position.x, tk2D.transform.position.y, tk2D.transform.position.z - distanceBetweenStampAndSymbol);

                ISymbolAnimantionController symbolAnimator = stampObject.GetComponentInChildren<ISymbolAnimantionController>();
                symbolAnimator.onComplete += onFinishedNumberAnimation;
                symbolAnimator.PlayAnimation();

                stampsList.Add(new Stamp(stampObject, onReelsWildSymbol.Reel));
                animationFinishCounter++;

                yield return new WaitForSeconds(0.1f);
            }
            // The callback is stored only after the last wait, so a completion that brings the
            // counter to zero before then finds it null. With an empty list no stamp starts, and
            // onFinishedNumberAnimation is never called for this run.
            this.onFinishCallback = onCompletion;
        }

        private void onFinishedNumberAnimation()
        {
            animationFinishCounter--;
            if (animationFinishCounter <= 0)
            {
                foreach (var stamp in stampsList)
                {
                    stamp.Reel.addReelObject(stamp.StampObject);
                }

                GameObject.Destroy(flutterStampInstance.gameObject);

                if (onFinishCallback != null)
                {
                    onFinishCallback();
                }
            }
        }
    }
}
