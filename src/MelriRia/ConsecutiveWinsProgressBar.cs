/*
 * Drives a progress bar and an optional "collected/target" label for a winning streak by tweening
 * the Progress and ConsecutiveWinsCollected properties by name, so their setters are what redraw
 * the bar and the text. initiateProgress sets the target and resets to zero. Each AddProgress
 * raises the target count by one and starts a grow tween unless one is already running. When a
 * grow ends, it spawns any prefab registered for the reached count and starts another grow if the
 * shown count still lags. playDrainingAnimation destroys the spawned prefabs and tweens both
 * values back to zero.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MelriRia
{
    public class ConsecutiveWinsProgressBar : MonoBehaviour
    {
        public float SHOOT_TO_BAR_ANIMATION_DURATION = 1.0f;

        public GameObject m_ProgressTextObject;
        bool m_isUIEnable = true;
        public bool IsUIEnable
        {
            get { return m_isUIEnable; }
            set { m_isUIEnable = value; }
        }

        /// <summary>
        /// Maps a streak count to a prefab that is instantiated when a grow tween completes on that
        /// count.
        /// </summary>
        private Dictionary<int,GameObject> AnimationsDictionary;
        /// <summary>
        /// Instances spawned at the end of grows, kept so playDrainingAnimation can destroy them.
        /// </summary>
        private List<GameObject> AnimationsList;

        public tk2dUIItem instructionButton;


        public ProgressBar progressBar;
        public float m_progress;

        /// <summary>
        /// Fraction of the target, e.g. 3 of 5 gives 0.6; the grow and drain tweens find this
        /// property by the name "Progress".
        /// </summary>
        public float Progress 
        {
            get { return m_progress; }
            set {
                m_progress = value; 
                progressBar.progress = m_progress;
            }
        }
        private ITextComponent progressText;

        /// <summary>
        /// Fraction and count the next grow tween heads for, both set by AddProgress.
        /// </summary>
        private float TargetProgress;
        public float BAR_GROWING_ANIMATION_DURATION = 1.5f;
        private int Target;
        private int consecutiveWinsCollected;
        private int TargetAnimationCount;
        /// <summary>
        /// True while a grow flow runs; it keeps tryStartingGrowingAnimtion from starting
        /// overlapping flows.
        /// </summary>
        private bool animationInProgress;
       

        public int ConsecutiveWinsCollected
        {
            get { return consecutiveWinsCollected; }
            set {
                consecutiveWinsCollected = value;
                if (progressText != null)
                    {
                         // Shows e.g. "2/5"; the tweens animate this property by the name
                         // "ConsecutiveWinsCollected".
                         progressText.text = string.Format("{0}/{1}", consecutiveWinsCollected, Target);
                    }
             }
        }

        void Awake()
        {
             AnimationsDictionary = new Dictionary<int, GameObject>();
             AnimationsList = new List<GameObject>();
              
              if (m_ProgressTextObject != null)
              { 
                    // The label is optional; when absent, progressText stays null and the setter
                    // above skips the text.
                    progressText = (ITextComponent)m_ProgressTextObject.GetComponent(typeof(ITextComponent));
              }
        }

        void OnClickInstructionButton()
        {
        }

        public void initiateProgress(int target)
        {
            Target = target;
            consecutiveWinsCollected = 0;
            // The float cast makes this a float division; a target of 0 gives 0f/0, which is NaN.
            Progress = (float) consecutiveWinsCollected / target;
            // The field was written directly above, so assigning through the property is what
            // refreshes the label.
            ConsecutiveWinsCollected = consecutiveWinsCollected;
        }

        public void AddAnimationProgress(int progress, GameObject animation)
        {
            // Dictionary.Add throws if a prefab is already registered for that count.
            AnimationsDictionary.Add(progress,animation);
        }

        public void AddProgress(System.Action onComplete)
        {
            // While a grow runs, this adds to its target, and the bar catches up when it ends.
            TargetAnimationCount = (animationInProgress ? TargetAnimationCount : consecutiveWinsCollected) + 1;
            TargetProgress = (float) TargetAnimationCount / Target;
              

            // The callback runs only when this call starts the grow; if a grow is running,
            // tryStartingGrowingAnimtion returns early and does not keep it.
            tryStartingGrowingAnimtion(() => {
                if (onComplete != null)
                    onComplete.Invoke();
            });
        }

        public void tryStartingGrowingAnimtion(System.Action onComplete)
        {
            if (animationInProgress)
            { 
                return; 
            }

            animationInProgress = true;
            // Random.Range with int arguments excludes the upper bound, so any index picked is
            // valid.
            if (progressBarSounds.Count > 0)
            {
                SoundManager.sharedManager().playEffect(progressBarSounds[UnityEngine.Random.Range(0, progressBarSounds.Count)]);
            }
            var flow = new GoTweenFlow();
            var progressAnimationConfig = new GoTweenConfig();
            FloatTweenProperty progressProperty = new FloatTweenProperty("Progress", TargetProgress, false);
            IntTweenProperty animationCountProperty = new IntTweenProperty("ConsecutiveWinsCollected", TargetAnimationCount, false);
            progressAnimationConfig.addTweenProperty(progressProperty);
            progressAnimationConfig.addTweenProperty(animationCountProperty);

            // One tween moves both properties over half of BAR_GROWING_ANIMATION_DURATION, 0.75
            // seconds with the default 1.5.
            var progressTween = new GoTween(this, BAR_GROWING_ANIMATION_DURATION * 0.5f, progressAnimationConfig, (AbstractGoTween tween) => { });
            var progressTweenFlow = flow.insert(0, progressTween);
            
            flow.setOnCompleteHandler((t) =>
            {
                // The key is TargetAnimationCount as it stands when the flow completes.
                if (AnimationsDictionary.ContainsKey(TargetAnimationCount))
                {
                    var instance = Instantiate(AnimationsDictionary[TargetAnimationCount]) as GameObject;
                    AnimationsList.Add(instance);
                }
                // Cleared before the callback and the catch-up check, so either of them can start
                // a new grow.
                animationInProgress = false;
                if (onComplete != null)
                    onComplete.Invoke();
                // If AddProgress raised the target during this grow, the shown count still holds
                // the old target, so another grow starts with no callback.
                if (!animationInProgress && consecutiveWinsCollected != TargetAnimationCount)
                    tryStartingGrowingAnimtion(null);
            });
            flow.play();
        }

        public void playDrainingAnimation(System.Action onComplete)
        {
               foreach (GameObject obj in AnimationsList)
                { 
                    Destroy(obj);
                }

               AnimationsList.Clear();
               int AnimationCut = 1;
              
               var flow = new GoTweenFlow();
               // With the default 1.5, each drain tween lasts 0.5 seconds.
               float tweenDuration = BAR_GROWING_ANIMATION_DURATION / 3;
               var progressAnimationConfig = new GoTweenConfig();
               FloatTweenProperty progressProperty = new FloatTweenProperty("Progress", 0, false);
               progressAnimationConfig.addTweenProperty(progressProperty);
               var progressTween = new GoTween(this, tweenDuration * AnimationCut, progressAnimationConfig);
               var animationCountTween = new GoTweenConfig();
               IntTweenProperty animationCountProperty = new IntTweenProperty("ConsecutiveWinsCollected", 0, false);
               animationCountTween.addTweenProperty(animationCountProperty);
               // On completion, the count is set to exactly 0, so the label ends at "0/target".
               var animationCountTweenFlow = new GoTween(this, tweenDuration * AnimationCut, animationCountTween, (AbstractGoTween tween) => {
                   this.ConsecutiveWinsCollected = 0;
               });

               // Both tweens are inserted at time 0, so the bar and the count drain together.
               var progressTweenFlow = flow.insert(0, progressTween);
               flow.insert(0, animationCountTweenFlow);
               // TargetAnimationCount is left as it was; the next idle AddProgress starts again
               // from the collected count, 0 after the drain.
               flow.setOnCompleteHandler((t) =>
               {
                   if (onComplete != null)
                        onComplete.Invoke();
               });
               flow.play();
        }

        /// <summary>
        /// One clip is picked at random each time a grow starts; an empty list plays nothing.
        /// </summary>
        public List<AudioClip> progressBarSounds = new List<AudioClip>();
    }
}
