/*
 * Wobbles this object's local z rotation back and forth with GoKit tween chains in three phases: a
 * short start, a long middle and a short end. Each phase starts only from the completion handler
 * of the phase before it. Start must run first, because it builds the shared ping-pong config that
 * createShakeChain reads. StopShake sets a flag so pending handlers start nothing more, destroys
 * the chains and plays one closing wobble before turning z back to zero.
 */
using UnityEngine;

namespace MelriRia
{
    public class PandaGambleDragonController : MonoBehaviour
    {
        public float dragonStartSpeed = 0.3f;
        public float dragonMiddleSpeed = 0.1f;
        public float dragonEndSpeed = 0.4f;
        public float dragonStartRotation = 5;
        public float dragonMiddleRotation = 3;
        public float dragonEndRotation = 7;
        private GoTweenCollectionConfig config;
        /// <summary>
        /// Cleared by Shake and set by StopShake; every completion handler checks it before
        /// starting the next phase.
        /// </summary>
        private bool wasStopCalled;
        private GoTweenChain startChain;
        private GoTweenChain middleChain;
        private GoTweenChain endChain;

        // Use this for initialization
        void Start()
        {
            config = new GoTweenCollectionConfig();
            config.loopType = GoLoopType.PingPong;
        }

        /// <summary>
        /// Splits duration 10/80/10 across the phases. For duration 8 with the default values, the
        /// start is 0.8 s at 0.3 s per swing (1 iteration), the middle 6.4 s at 0.1 (32) and the
        /// end 0.8 s at 0.4 (1).
        /// </summary>
        public void Shake(float duration)
        {
            wasStopCalled = false;
            startChain = createShakeChain(duration * 0.1f, dragonStartSpeed, dragonStartRotation);
            middleChain = createShakeChain(duration * 0.8f, dragonMiddleSpeed, dragonMiddleRotation);
            endChain = createShakeChain(duration * 0.1f, dragonEndSpeed, dragonEndRotation);

            startChain.setOnCompleteHandler((AbstractGoTween tween) => {
                if (!wasStopCalled) {
                    middleChain.play();
                }
            });

            middleChain.setOnCompleteHandler((AbstractGoTween tween) => {
                if (!wasStopCalled) {
                    endChain.play();
                }
            });

            endChain.setOnCompleteHandler((AbstractGoTween tween) => {
                if (!wasStopCalled) {
                    GoTween goTween = transform.localRotationTo(dragonEndSpeed, new Vector3(transform.localRotation.x, transform.localRotation.y, 0), false);
                }
            });
            
            startChain.play();

        }

        /// <summary>
        /// Iterations is duration divided by one full swing (two tweens of speed seconds),
        /// truncated, so a duration shorter than one swing gives 0. The swing targets are taken
        /// from the rotation at build time.
        /// </summary>
        private GoTweenChain createShakeChain(float duration, float speed, float rotation)
        {
            int iterations = (int)(duration / (speed * 2));
            config.iterations = iterations;
            GoTweenChain chain = new GoTweenChain(config);
            chain.append(transform.localRotationTo(speed, new Vector3(transform.localRotation.x, transform.localRotation.y, transform.localRotation.z - rotation), false));
            chain.append(transform.localRotationTo(speed, new Vector3(transform.localRotation.x, transform.localRotation.y, transform.localRotation.z + rotation), false));
            return chain;
        }

        /// <summary>
        /// The flag is set before the closing chain is built. Killing all tweens on the transform
        /// also removes a return-to-zero tween already started by an end phase.
        /// </summary>
        public void StopShake(float duration)
        {
            if (startChain != null) {
                startChain.destroy();
            }
            if (middleChain != null) {
                middleChain.destroy();
            }
            if (endChain != null) {
                endChain.destroy();
            }
            wasStopCalled = true;
            Go.killAllTweensWithTarget(transform);
            GoTweenChain chain = createShakeChain(duration, dragonEndSpeed, dragonEndRotation);
            // After the closing wobble, z is tweened back to zero over dragonEndSpeed seconds.
            chain.setOnCompleteHandler((AbstractGoTween tween) => {
                GoTween goTween = transform.localRotationTo(dragonEndSpeed, new Vector3(transform.localRotation.x, transform.localRotation.y, 0), false);
            });
            chain.play();
        }
    }
}
