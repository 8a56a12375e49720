/*
 * Plays the wild-transformation animation for a side experience, choosing between a quick in-place
 * swap and a full volcano sequence. If any entry in the symbol list is a regular wild, every
 * changed symbol is swapped at once; otherwise, if any is a special wild, those symbols are
 * gathered and mainVolcanoCoroutine runs. That coroutine awaits smoke, an eruption with one meteor
 * per target symbol, and a stop phase in turn, bracketed by a switch to the background loop and
 * back to the spin sound. All phases share the VolcanoAnimationController found in Awake, so Awake
 * must run before any animation starts.
 */
using System.Collections;
using System.Collections.Generic;
using MelriRia;
using UnityEngine;
using com.evbero.VFXAndAnimations;

namespace MelriRia
{
    /// <summary>
    /// Animation code that runs the Galapagos Volcano animation. 
    /// </summary>
    public class GalapagosVolcanoAnimationRunner : MonoBehaviour, ISideExperienceAnimationRunner
    {
        /// <summary>
        /// Prefab instantiated over each symbol that becomes wild, on both the regular and the
        /// meteor path.
        /// </summary>
        public GameObject m_WildAnimation;
        /// <summary>
        /// Name of the scene object holding the VolcanoAnimationController; GameObject.Find only
        /// finds active objects and returns null otherwise, so GetComponent in Awake would then
        /// fail.
        /// </summary>
        public string m_SideExperienceGameObject;
        /// <summary>
        /// Cloned once per target symbol; it needs a ParticleSystem component, which the tween
        /// callbacks start and stop.
        /// </summary>
        public GameObject m_MeteorObject;
        public AudioClip m_VolcanoEruptionSound;
        public AudioClip m_MeteorFallSound;
        public AudioClip m_WildTransformSound;
        public AudioClip m_BackgroundLoopSound;
        public AudioClip m_BirdsSound;

        VolcanoAnimationController  volcanoAnimationController;

        /// <summary>
        /// These three timings are constants and do not depend on the symbol list or on how long
        /// the volcano sequence actually runs.
        /// </summary>
        public float animationDuration
        {
            get { return 0; }
        }

        public float animationStartDelay
        {
            get { return 0; }
        }

        public float wildAnimationDuration
        {
            
            get { return 0.5f; }
        }

        void Awake()
        {
            volcanoAnimationController  = GameObject.Find(m_SideExperienceGameObject).GetComponent<VolcanoAnimationController>();
        }

        /// <summary>
        /// Regular wilds take precedence: a list holding both kinds takes only the regular branch,
        /// and an empty list matches neither branch, so the coroutine ends at once.
        /// </summary>
        public IEnumerator runSideExperienceAnimation(List<MatchAnySideExperienceSymbolData> symbolList)
        {
            //Determine if Experience is a SpecialWild or RegularWildScenario
            //Do the wild animation 
            if (isRegularWildAnimation(symbolList))
            {
                foreach (MatchAnySideExperienceSymbolData matchAnyData in symbolList)
                {
                    // Only entries flagged as changed are animated, whatever their experience
                    // type.
                    if (matchAnyData.identifierWasChanged)
                    {
                        SoundManager.sharedManager().playEffectAndBlockForInterval(m_WildTransformSound, Data.localizer.getText("SFX_WILD_TRANSFORM_STATE"), 0.2f);
                        GameObject wildAnimationInstance = null;

                        GameObject wildObject = m_WildAnimation;
                        wildAnimationInstance = Object.Instantiate(wildObject) as GameObject;
                        // The instance sits 4 units further along z than the symbol and is
                        // parented to it so it follows the reel; the symbol's own sprite is hidden
                        // so only the animation shows.
                        wildAnimationInstance.transform.position = matchAnyData.symbol.transform.position + new Vector3(0, 0, 4);
                        wildAnimationInstance.transform.parent = matchAnyData.symbol.transform;
                        matchAnyData.symbol.sprite.gameObject.SetActive(false);
                    }
                }

                // Yields one frame; the instantiated animations keep playing on their own
                // afterwards.
                yield return null;
            
            } else if (isSpecialWildAnimation(symbolList))
            {
                Symbol[] symbolDataArray = getSymbolsToWildArray(symbolList);

                // Waiting on the nested coroutine keeps callers blocked until the whole volcano
                // sequence, music change included, has finished.
                yield return StartCoroutine(mainVolcanoCoroutine(symbolDataArray));
            }
        }

        private IEnumerator mainVolcanoCoroutine(Symbol[] symbolDataArray)
        {
            SoundManager.sharedManager().crossInBackgroundMusic(m_BackgroundLoopSound);
            yield return StartCoroutine(volcanoSmokeCoroutine());
            yield return StartCoroutine(volcanoEruptionCoroutine(symbolDataArray));
            yield return StartCoroutine(stopVolcanoCoroutine());
            // The sequence lasts about 5 s of smoke, 1 s of eruption, one second per meteor and 2
            // s of stop, so three targets take about 11 s.
            SoundManager.sharedManager().crossInSpinSound();
        }

        private IEnumerator stopVolcanoCoroutine()
        {
            volcanoAnimationController.play(VolcanoAnimationController.AnimationType.NONE);
            yield return new WaitForSeconds(2f);
        }

        private IEnumerator volcanoSmokeCoroutine()
        {
            AudioSource volcanoEruptionAudioSource = SoundManager.sharedManager().playEffectFromClip(m_VolcanoEruptionSound);
            AudioSource birdAudioSource = SoundManager.sharedManager().playEffectFromClip(m_BirdsSound);

            volcanoAnimationController.play(VolcanoAnimationController.AnimationType.BIRDS);

            volcanoAnimationController.play(VolcanoAnimationController.AnimationType.SMOKE);
            volcanoAnimationController.play(VolcanoAnimationController.AnimationType.SHAKE_BIG);

            yield return new WaitForSeconds(5f);  // 5 second wait time allows for the meteors to fly out as designed.
        }

        private IEnumerator volcanoEruptionCoroutine(Symbol[] wilds)
        {
            SoundManager.sharedManager().playEffectFromClip(m_VolcanoEruptionSound);
            volcanoAnimationController.play(VolcanoAnimationController.AnimationType.SHAKE_BIG);
            volcanoAnimationController.play(VolcanoAnimationController.AnimationType.ERUPTION);
            volcanoAnimationController.play(VolcanoAnimationController.AnimationType.METEORS);
            yield return new WaitForSeconds(1f);

            List<GameObject> meteors = new List<GameObject>();

            //Animation Meteors going to targets to turn wilds
            GoTweenChain meteorChain = new GoTweenChain();

            int i = 0;
            foreach(Symbol wild in wilds)
            {
                GameObject meteor = UnityEngine.Object.Instantiate(m_MeteorObject);

                // Each meteor starts 700 units above its target and 50 units lower in z, and stays
                // inactive until its own tween begins, so it is hidden while earlier meteors fall.
                Vector3 wildPosition = new Vector3( wild.transform.position.x,
                                                    (wild.transform.position.y + 700),
                                                    (wild.transform.position.z - 50));

                meteor.transform.position   = wildPosition;
                meteor.SetActive(false);
                meteors.Add(meteor);

                // The 1 s tween moves only x and y onto the target and keeps the meteor's starting
                // z.
                GoTween meteorTweenToWild = meteor.transform.positionTo(1f, new Vector3(wild.transform.position.x, wild.transform.position.y, meteor.transform.position.z));
                // The counter i is a single variable shared by all the lambdas below, so reading
                // it there would give its final value; the id stored on each tween gives every
                // callback the index of its own meteor and target.
                meteorTweenToWild.id = i;
                meteorTweenToWild.setOnBeginHandler(tween => 
                {
                    meteors[tween.id].SetActive(true);
                    meteors[tween.id].gameObject.GetComponent<ParticleSystem>().Play();
                    AudioSource meteorFallAudioSource = SoundManager.sharedManager().playEffectFromClip(m_MeteorFallSound);
                });

                meteorTweenToWild.setOnCompleteHandler((tween) => 
                {
                    meteors[tween.id].gameObject.GetComponent<ParticleSystem>().Stop();
                    GameObject wildAnimationInstance = null;
                    GameObject wildObject = m_WildAnimation;

                    wildAnimationInstance = Object.Instantiate(wildObject) as GameObject;
                    // Unlike the regular path, this places the wild animation 10 units back along
                    // z from the symbol.
                    wildAnimationInstance.transform.position = wilds[tween.id].transform.position + new Vector3(0, 0, -10);
                    wildAnimationInstance.transform.parent = wilds[tween.id].transform;
                    wilds[tween.id].sprite.gameObject.SetActive(false);
                    bool lockAcquiredFlag = SoundManager.sharedManager().playEffectAndBlockForInterval(m_WildTransformSound, Data.localizer.getText("SFX_WILD_TRANSFORM_STATE"), 0.2f);
                });

                // Tweens appended to a GoTweenChain run one after another, so meteors fall in the
                // order of the wilds array.
                meteorChain.append(meteorTweenToWild);
                i++;
            }

            meteorChain.play();
            // Blocks until the whole chain has finished, so the stop phase never overlaps a
            // falling meteor.
            yield return StartCoroutine(meteorChain.waitForCompletion());
            meteors.Clear();

            yield return null;
        }

        private Symbol[] getSymbolsToWildArray(List<MatchAnySideExperienceSymbolData> symbolList)
        {
            // The first pass counts special wilds so the array can be sized exactly.
            int arrayLenth = 0;
            foreach(MatchAnySideExperienceSymbolData symbolData in symbolList)
            {
                if (symbolData.experienceType == MatchAnySideExperienceSymbolData.matchExperienceType.SPECIAL_WILD)
                {
                    arrayLenth++;
                }
            }

            Symbol[] returnArray = new Symbol[arrayLenth];

            foreach(MatchAnySideExperienceSymbolData symbolData in symbolList)
            {
                if (symbolData.experienceType == MatchAnySideExperienceSymbolData.matchExperienceType.SPECIAL_WILD)
                {
                    // Filling from the last slot down reverses the list order: special wilds A
                    // then C land as [C, A], so C's meteor falls first.
                    returnArray[arrayLenth - 1] = symbolData.symbol;
                    arrayLenth--;
                }
            }

            return returnArray;
        }

        private bool isRegularWildAnimation(List<MatchAnySideExperienceSymbolData> symbolList)
        {
            foreach (MatchAnySideExperienceSymbolData matchAnyData in symbolList)
            {
                if (matchAnyData.experienceType == MatchAnySideExperienceSymbolData.matchExperienceType.REGULAR_WILD)
                {
                    return true;
                }
            }

            return false;
        }

        private bool isSpecialWildAnimation(List<MatchAnySideExperienceSymbolData> symbolList)
        {
            foreach (MatchAnySideExperienceSymbolData matchAnyData in symbolList)
            {
                if (matchAnyData.experienceType == MatchAnySideExperienceSymbolData.matchExperienceType.SPECIAL_WILD)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
