/*
 * Drives one chest hanging from a rope. Start makes the normal rope fully visible and the glow
 * rope invisible, gives the chest a random sideways speed, and starts a push loop and a rope glow
 * loop. IsRopeBetweenVectors lets a controller test a swipe against this rope. OpenChestAnimation
 * stops the pushes and runs the drop sequence: the rope joint is released and faded, the fall
 * sound plays, the rope is hidden, the chest animates, coins appear, and the callback runs. The
 * glow start and stop methods share one reusable tween flow and a stop flag.
 */
using System;
using System.Collections;
using UnityEngine;

namespace MelriRia
{
    public class CutTheRopeChestItem : MonoBehaviour
    {
        public tk2dSpriteAnimator m_Chest;
        public GameObject m_Rope;
        public GameObject m_coinsParticle;
        public AudioClip m_ChestFallSound;

        /// <summary>
        /// World y of the chest at Start; a swipe point must be at or above this height to count as
        /// a cut.
        /// </summary>
        private float axisY;

        public SpriteRenderer m_ropeNormalStateSpriteRenderer;
        public SpriteRenderer m_ropeGlowSpriteRenderer;

        private Rigidbody2D m_rigidbody;

        /// <summary>
        /// The last loop started by StartRopeGlowAnimation, kept so StopRopeGlowAnimation can stop
        /// it; null if only Start ran the loop.
        /// </summary>
        private IEnumerator m_ropeGlowCoroutineYieldTime;
        private bool m_stopIndicationAnimationLoop;
        /// <summary>
        /// One flow reused by every glow loop; it is created in Awake so it exists before any Start
        /// runs.
        /// </summary>
        private GoTweenFlow currentGlowTween;

        /// <summary>
        /// Seconds between the fall sound and the chest animation.
        /// </summary>
        private float waitTimeBeforeChestOpen = 1;

        /// <summary>
        /// Further seconds after the chest animation starts, before the coins and the callback.
        /// </summary>
        private float constWaitTimeBeforePerformingOpenActions = 1.5f;
        /// <summary>
        /// Each push is a random impulse between 0 and this size in the chest's current x
        /// direction.
        /// </summary>
        public float m_addForceRange = 50;
        public float m_startVelocity = 50;
        private bool shouldAddForces = true;

        public Vector3 ChestPosition
        {
            get
            {
                return m_Chest.transform.position;
            }
        }

        private void Awake()
        {
            currentGlowTween = new GoTweenFlow();
        }

        private void Start()
        {
            // Alpha becomes 1, so the normal rope is fully visible.
            m_ropeNormalStateSpriteRenderer.color = m_ropeNormalStateSpriteRenderer.color + new Color(0f, 0f, 0f, -m_ropeNormalStateSpriteRenderer.color.a + 1f);
            // Subtracting the current alpha sets the glow alpha to 0 and keeps its RGB.
            m_ropeGlowSpriteRenderer.color = m_ropeGlowSpriteRenderer.color - new Color(0f, 0f, 0f, m_ropeGlowSpriteRenderer.color.a);
            m_coinsParticle.SetActive(false);
            axisY = m_Chest.transform.position.y;
            m_rigidbody = m_Chest.gameObject.GetComponent<Rigidbody2D>();
            // A random x speed between -m_startVelocity and m_startVelocity, e.g. -50 to 50 with
            // the default.
            m_rigidbody.velocity = new Vector2(UnityEngine.Random.Range(-m_startVelocity, m_startVelocity), 0);
            Coroutine addForces = StartCoroutine(addForceCoroutine());
            Coroutine playGlowAnimation = StartCoroutine(playRopeGlowAnimationCoroutine());
        }

        public void StartRopeGlowAnimation()
        {
            m_ropeGlowCoroutineYieldTime = playRopeGlowAnimationCoroutine();
            Coroutine animatoin = StartCoroutine(m_ropeGlowCoroutineYieldTime);
        }

        /// <summary>
        /// The glow fades in over 2 s and fades out over 2 s starting at 2 s, so one cycle lasts 4
        /// s. autoRemoveOnComplete is false so the finished flow stays alive, and every 4 s it
        /// rewinds to 0 and replays.
        /// </summary>
        private IEnumerator playRopeGlowAnimationCoroutine()
        {
            currentGlowTween.autoRemoveOnComplete = false;
            GoTweenFlow glowIn = currentGlowTween.insert(0f, m_ropeGlowSpriteRenderer.Fade(2, 1));
            GoTweenFlow glowOut = currentGlowTween.insert(2f, m_ropeGlowSpriteRenderer.Fade(2f, 0));
            currentGlowTween.play();
            // Checked after each 4 s wait; once StopRopeGlowAnimation sets the flag, the loop
            // ends.
            while (m_stopIndicationAnimationLoop == false)
            {
                yield return new WaitForSeconds(4);
                currentGlowTween.goToAndPlay(0, true);
            }
        }

        /// <summary>
        /// Sets the stop flag, stops the stored loop, finishes and destroys the shared flow, and
        /// zeroes the glow alpha so the glow rope is hidden.
        /// </summary>
        public void StopRopeGlowAnimation()
        {
            m_stopIndicationAnimationLoop = true;
            if(m_ropeGlowCoroutineYieldTime != null)
                StopCoroutine(m_ropeGlowCoroutineYieldTime);
            currentGlowTween.complete();
            currentGlowTween.destroy();
            m_ropeGlowSpriteRenderer.color = m_ropeGlowSpriteRenderer.color - new Color(0f, 0f, 0f, m_ropeGlowSpriteRenderer.color.a);
        }

        /// <summary>
        /// A swipe cuts when at least one point is at or above the chest's start height and the two
        /// x values lie on opposite sides of the rope's x or touch it. For example, with rope x 0
        /// and axisY 100, start (-20,150) to end (30,80) counts, but (-20,50) to (30,80) does not.
        /// </summary>
        public bool IsRopeBetweenVectors(Vector3 start, Vector3 end)
        {
            bool isRopeCut = false;
            if (start.y >= axisY || end.y >= axisY)
            {
                if (start.x <= m_Rope.transform.position.x)
                {
                    if (end.x >= m_Rope.transform.position.x)
                    {
                        isRopeCut = true;
                    }
                }
                // Mirror case for a swipe from right to left.
                if (end.x <= m_Rope.transform.position.x)
                {
                    if (start.x >= m_Rope.transform.position.x)
                    {
                        isRopeCut = true;
                    }
                }
            }

            return isRopeCut;
        }

        /// <summary>
        /// Ends the push loop after its current wait and starts the open sequence.
        /// </summary>
        public void OpenChestAnimation(Action onComplete)
        {
            shouldAddForces = false;
            Coroutine animation = StartCoroutine(openChestCoroutine(onComplete));
        }

        private IEnumerator addForceCoroutine()
        {
            // Every 3 s adds an impulse in the chest's current x direction; a chest with exactly 0
            // x speed is pushed left.
            while (shouldAddForces)
            {
                if (m_rigidbody.velocity.x > 0)
                {
                    m_rigidbody.AddForce(new Vector2(UnityEngine.Random.Range(0, m_addForceRange), 0), ForceMode2D.Impulse);
                }
                else
                {
                    m_rigidbody.AddForce(new Vector2(UnityEngine.Random.Range(-m_addForceRange, 0), 0), ForceMode2D.Impulse);
                }
                yield return new WaitForSeconds(3f);
            }
        }

        private IEnumerator openChestCoroutine(Action onComplete)
        {
            //wait some time before playing sound and perform animation
            m_Rope.GetComponent<HingeJoint2D>().enabled = false;
            // With the hinge disabled the chest drops. The normal rope fades over 0.5 s, matched
            // by the wait before the fall sound.
            Go.addTween(m_ropeNormalStateSpriteRenderer.Fade(0.5f, 0));
            yield return new WaitForSeconds(0.5f);
            SoundManager.sharedManager().playEffect(m_ChestFallSound);
            yield return new WaitForSeconds(waitTimeBeforeChestOpen);

            // The rope object is hidden 1.5 s into the sequence, as the chest animation starts.
            m_Rope.SetActive(false);
            m_Chest.Play();

            //before finishing the animation, wait some more time
            yield return new WaitForSeconds(constWaitTimeBeforePerformingOpenActions);

            // The coins appear 3 s after the call (0.5 + 1 + 1.5), and onComplete runs in the same
            // frame.
            m_coinsParticle.SetActive(true);

            if (onComplete != null)
            {
                onComplete();
            }
        }
    }
}
