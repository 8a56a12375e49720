/*
 * Drives a symbol collection bar. prepareForWinAnimtion stores the bar state from a
 * SymbolSideBarSideExperienceWin and fires a particle from each won symbol to the example symbol;
 * the first to land starts tweening the reward, the progress and pulses of the example symbol.
 * When the bar is full, completeExperinceAnimation shows an end screen whose button starts
 * playDrainingAnimation, which tweens all back to zero and switches to the next symbol and target.
 * The setters of currentReward, progress and numberOfSymbolsCollected refresh the UI, so tweens
 * drive it by property name; Awake must run before those setters.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using System;
using System.Collections.Generic;
using tk2dRuntime.TileMap;
using tk2dRuntime.Util;
using UnitySlots;

namespace MelriRia
{
    public class SymbolSideBarComponent : MonoBehaviour
    {
        /// <summary>
        /// Seconds between the completion sound and the end screen.
        /// </summary>
        public float completeExperienceDelay = .75f; 
        public SymbolSideBarWinScreen endScreenPrefab;
        public GameObject particleToShootPrefab;
        public GameObject effectOnSymbolPrefab;
        public GameObject instructionsScreenPrefab;
        public float shootToBarDuration = 0.5f;
        /// <summary>
        /// When true, the progress setter raises the parent of the progress text along with the
        /// fill.
        /// </summary>
        public bool m_shouldRaiseProgressPlaceHolder;
        public ParticleSystem particlesOnSwitch;
        public bool isVertical;
        public ProgressBar progressBar;
        public GameObject symbolExample;
        public GameObject progressInTextObj;
        /// <summary>
        /// Inserted between the two localized halves of the progress text format.
        /// </summary>
        public string colorOfCollectCapacity = LanguageID.getPublishedKey("general_white");
        private ITextComponent progressInText;

        private tk2dSprite m_symbolSprite;
        public tk2dSprite symbolSprite {
            get {
                return m_symbolSprite;
            }
            private set {
                m_symbolSprite = value;
            }
        }

        public AudioClip symbolFlyToBarClip;
        public AudioClip barLevelRisingClip;
        public AudioClip barCompletionClip;

        public float barGrowingAnimationDuration = 1.5f;

        /// <summary>
        /// Target shown in the progress text; replaced by m_nextNumberOfSymbolsToCollect when the
        /// draining count tween finishes.
        /// </summary>
        public int numberOfSymbolsToCollect;
        private int m_nextNumberOfSymbolsToCollect = 0;
        private int m_numberOfSymbolsCollected = 0;
        
        public GameObject currentRewardTextObj;
        // This should be used to set new numberOfSymbolsToCollect after indication of collecting symbols ends, 
        // for smooth reolling of current symbols number target
    	public int numberOfSymbolsCollected {
            get {
                return m_numberOfSymbolsCollected;
            }
            set {
                // The setter rewrites progressInText, which Awake assigns, so it needs Awake to
                // have run; the value fills {0} and the current target {1}.
                m_numberOfSymbolsCollected = value;
                progressInText.text = string.Format(LanguageID.getPublishedKey("symbol_side_bar_text") + colorOfCollectCapacity + LanguageID.getPublishedKey("symbol_side_bar_text_end"), Tools.getNumericFormatString(value), Tools.getNumericFormatString(numberOfSymbolsToCollect));
            }
        }

        private ITextComponent currentRewardText;
        private float m_progress;
        private long m_currentReward;
        /// <summary>
        /// Server count held from prepareForWinAnimtion until tryStartingGrowingAnimtion shows it
        /// through numberOfSymbolsCollected.
        /// </summary>
        private int m_numberOfSymbolsCollected2;
        private string m_nextSymbol;
        private System.Action m_OnComplete;
        /// <summary>
        /// Lets only the first particle that lands start the growing flow; only
        /// prepareForWinAnimtion clears it.
        /// </summary>
        private bool isGrowingAnimationProgress;
        private GameObject m_progressRemoveTarget;
        private Vector3 m_progressRemoveInitPosition;
        private long currentRewardStateless;
        private float progressStateless;
        public long currentReward {
            get {
                return currentRewardStateless;
            }
            set {
                currentRewardStateless = value;
                // Tweened by the name currentReward in both flows; every step rewrites the reward
                // text.
                currentRewardText.text = Tools.convetToThreeDigitWithEnding(value);
            }
        }

        public float progress {
            get {
                return progressStateless;
            }
            set{
                progressStateless = value;
                progressBar.progress = progressStateless;
                // Values above 1 move the bar but leave the placeholder in place. The
                // placeholder's y becomes its starting y plus the full clipped sprite height times
                // progress: with extents.y 0.5 and progress 0.4 it rises 0.4 units.
                // m_progressRemoveTarget is null until Start, so earlier sets skip the move.
                if(progressStateless <= 1f) 
                {
                    if(m_shouldRaiseProgressPlaceHolder)
                    {
                        if (m_progressRemoveTarget != null) {
                            m_progressRemoveTarget.transform.position = new Vector3(m_progressRemoveInitPosition.x, m_progressRemoveInitPosition.y + ( progressBar.clippedSprite.GetBounds().extents.y * 2 * progressStateless ), m_progressRemoveInitPosition.z);
                        }
                    }
                }
            }
        }
        public tk2dUIItem instructionsButton;
        /// <summary>
        /// Cleared while the instructions screen is open and restored by its OnClose, so a second
        /// click does nothing until it closes.
        /// </summary>
        private bool isEnabled = true;
        public void setIsEnabled(bool isEnabled)
        {
            this.isEnabled = isEnabled;
        }
        //////
        //// The point of this method is to prepare the symbols for the animation of gaining a side experience reward
        ////
        public void prepareForWinAnimtion(List<Symbol> symbolsList, SymbolSideBarSideExperienceWin sideExperienceWin, string resourceRequestTag, Action OnComplete)
        {
            // These values only reach the UI when the growing or draining animation runs.
            this.m_progress = sideExperienceWin.data.progress;
            this.m_currentReward = sideExperienceWin.data.currentReward;
            this.m_OnComplete = OnComplete;
            this.numberOfSymbolsToCollect = sideExperienceWin.data.numberOfSymbolsToCollect;
            this.m_numberOfSymbolsCollected2 = sideExperienceWin.data.numberOfSymbolsCollected;
            this.m_nextNumberOfSymbolsToCollect = sideExperienceWin.data.nextNumberOfSymbolsToCollect;
            this.m_nextSymbol = sideExperienceWin.data.nextSymbolToCollect;
            // Re-arms the guard so a particle of this win can start the growing flow.
            this.isGrowingAnimationProgress = false;
            var targetToShootAt = getObjectsTarget();
            // Only the first record's addedReward is read, so the list must not be empty and every
            // symbol shows the same amount.
            var addedReward = sideExperienceWin.getSymbolsSideExperienceData()[0].addedReward;
            foreach (var symbol in symbolsList)
            {
                var particle = UnityEngine.GameObject.Instantiate(particleToShootPrefab);
                shootItem(symbol.transform, particle, targetToShootAt, this.shootToBarDuration);
                // Each symbol gets its own particle and an effect labelled with the added reward,
                // parented to the symbol and destroyed after one second.
                var effect = UnityEngine.GameObject.Instantiate(effectOnSymbolPrefab);
                var text = (ITextComponent)effect.GetComponentInChildren(typeof(ITextComponent));
                text.text = string.Format(LanguageID.getPublishedKey("symbol_side_bar_effect_text"), Tools.convetToThreeDigitWithEnding(addedReward));
                effect.transform.position = symbol.transform.position + new Vector3(0,0,-.5f);
                effect.transform.parent = symbol.transform;
                Destroy(effect,1);
            }
            if(symbolFlyToBarClip != null){
                SoundManager.sharedManager().playEffectFromClip(symbolFlyToBarClip);
            }
        }
        ////
        //// This part tries to start the bar growing animation, because the user might still be spinning, we request the OnComplete action from the side bar win,
        //// for cases where we should collect more than one bar iteration
        ////
        public void tryStartingGrowingAnimtion()
        {
            if(isGrowingAnimationProgress){
                return;
            }
            isGrowingAnimationProgress = true;
            // we determine the amount of bar rising animations. to understand why we should have it divided in two, more or less after three rising animation 
            // the growing bar spreads to the next symbol so it is irrelevant
            var numberOfItertions = 2;
            // The count is set at once, not tweened.
            numberOfSymbolsCollected = m_numberOfSymbolsCollected2;
            // this GoTweenFlow determines the bar growing animation, we increase the progress and the reward in the bar according to the given input from the server
            var flowForeground = new GoTweenFlow();
            // Runs the reward over the whole duration, while the next tween runs the progress over
            // half of it; both are inserted at time 0 and play together.
            var tweenProgress = new GoTween(this, barGrowingAnimationDuration, 
                new GoTweenConfig()
                    .addTweenProperty(new LongTweenProperty("currentReward", this.m_currentReward)));

            var tweenFlow = new GoTween(this, barGrowingAnimationDuration*0.5f,
                  new GoTweenConfig()
                    .addTweenProperty(new FloatTweenProperty("progress", this.m_progress)));
                
            flowForeground.insert(0,tweenFlow);
            flowForeground.insert(0, tweenProgress);
            var singleAnimLength = 1.25f;
            // Each pass scales the example symbol up to 1.25 and back, each half taking
            // duration/4: with 1.5 seconds the pulses run 0 to 0.375 up, 0.375 to 0.75 down, 0.75
            // to 1.125 up and 1.125 to 1.5 down.
            for (var i = 0; i < numberOfItertions; i++) {
                flowForeground.insert(barGrowingAnimationDuration*i/numberOfItertions, symbolExample.transform
                    .scaleTo(barGrowingAnimationDuration*0.5f/numberOfItertions, new Vector3(singleAnimLength, singleAnimLength, 1f)));
                var tempTween = flowForeground.insert(barGrowingAnimationDuration*(0.5f+i)/numberOfItertions, symbolExample.transform
                    .scaleTo(barGrowingAnimationDuration*0.5f/numberOfItertions, 1f));
            }
            // The callback runs when the flow begins, not when it ends, so the caller goes on
            // while the bar is still growing.
            flowForeground.setOnBeginHandler(delegate(AbstractGoTween tween) {
                m_OnComplete();
    		});
            if(barLevelRisingClip != null){
                var s = SoundManager.sharedManager().playEffectFromClip(barLevelRisingClip);
            }
            flowForeground.play();
        }

        /// <summary>
        /// Caches the text components the setters write to, hooks the instructions button, anchors
        /// to the main camera and sets the bar orientation.
        /// </summary>
        private void Awake()
        {
            currentRewardText = (ITextComponent)currentRewardTextObj.GetComponent(typeof(ITextComponent));
            progressInText = (ITextComponent)progressInTextObj.GetComponent(typeof(ITextComponent));
            instructionsButton.OnClick += openInstructions;
            symbolSprite = symbolExample.gameObject.GetComponent<tk2dSprite>();
            var anchor = GetComponent<tk2dCameraAnchor>();
            anchor.AnchorCamera = Camera.main;
            //set the orientaion weather it's vertical or horizontal

            if (isVertical)
            {
                progressBar.orientation = Orientation.VERTICAL;
            }
            else
            {
                progressBar.orientation = Orientation.HORIZONTAL;
            }
        }

        // Use this for initialization
        void Start ()
        {
            // The placeholder is the parent of the progress text; its position is recorded before
            // progress is reassigned so the setter has a baseline to offset from.
            m_progressRemoveTarget = progressInTextObj.transform.parent.gameObject;
            m_progressRemoveInitPosition = m_progressRemoveTarget.transform.position;
            progress = progressBar.progress;
        }

        public void completeExperinceAnimation(Vector3 targetToShootAtOnBarComplete, string resourceRequestTag, System.Action onComplete){
            // The routine runs on this component, so deactivating or destroying its GameObject
            // stops it.
            var routine = StartCoroutine(completeExperinceAnimationRoutine(targetToShootAtOnBarComplete, resourceRequestTag, onComplete));
        }
        private IEnumerator completeExperinceAnimationRoutine(Vector3 targetToShootAtOnBarComplete, string resourceRequestTag, System.Action onComplete){
            if(barCompletionClip != null){
                var s = SoundManager.sharedManager().playEffectFromClip(barCompletionClip);
            }
            // this delay is here in case we want to leave some time for the player to see the symbol that would be collected as an emphasis that the bar is full.
            yield return new WaitForSeconds(completeExperienceDelay);
            // we want to instantiate the SymbolSideBarWinScreen when the bar is fully filled
            var end = Instantiate(endScreenPrefab);
            // The end screen shows m_currentReward from the last prepareForWinAnimtion.
            end.winAmount = m_currentReward;
            if(end.scoreText != null)
            {
                end.scoreText.text = Tools.getNumericFormatString(m_currentReward);
            }
            // Draining waits for the player to press the end screen button; onComplete is passed
            // through to it.
            end.button.OnClick += delegate {
                end.Close();
                playDrainingAnimation(targetToShootAtOnBarComplete, resourceRequestTag, onComplete);
            };
        }

        public void playDrainingAnimation(Vector3 targetToShootAtOnBarComplete, string resourceRequestTag, System.Action onComplete)
        {
            // drain and particles when symbol changes are here
            var sizeOfFlow  = 1;
            var flowBackground = new GoTweenFlow();
            // Reward, progress and count all fall to zero together over a third of
            // barGrowingAnimationDuration, 0.5 seconds for the default 1.5.
            var singleRunTime = barGrowingAnimationDuration/3f;

    		var progressBack = new GoTween(this,singleRunTime*sizeOfFlow,
                new GoTweenConfig()
                    .addTweenProperty(new LongTweenProperty("currentReward", (long)0)));

    		var tweenFlowBack = new GoTween(this, singleRunTime*sizeOfFlow,
                  new GoTweenConfig()
                    .addTweenProperty(new FloatTweenProperty("progress", 0f)));

            var tweenNextNumberOfSymbols = new GoTween(this, singleRunTime*sizeOfFlow,
                  new GoTweenConfig()
                    .addTweenProperty(new IntTweenProperty("numberOfSymbolsCollected", 0)),
                delegate(AbstractGoTween tween) {
                    // The new target is set before the count is reset, so the text is redrawn with
                    // the new target.
                    this.numberOfSymbolsToCollect = this.m_nextNumberOfSymbolsToCollect;
                    this.numberOfSymbolsCollected = 0;
                });
            flowBackground.insert(0,tweenFlowBack);
            var backtemp = flowBackground.insert(0,progressBack);
            var backtemp2 = flowBackground.insert(0, tweenNextNumberOfSymbols);
            flowBackground.setOnCompleteHandler(delegate(AbstractGoTween tween) {
                // m_nextSymbol from the last win is lowercased to name the sprite and must not be
                // null; then the switch particles play and onComplete runs.
                var succeeded = symbolSprite.SetSprite(m_nextSymbol.ToLower());
                particlesOnSwitch.Play(true);
                onComplete();
            }); 

            flowBackground.play();
        }

        public Vector3 getObjectsTarget()
        {
            // The example symbol's position moved 1 unit along negative z.
            return symbolExample.transform.position + new Vector3(0, 0, -1);
        }

        private void shootItem(Transform parent, GameObject itemToShoot, Vector3 target, float duration, bool isParticleSystem = true)
        {
            // Kept hidden until the tween initialises, when the init handler below puts it 4 units
            // along negative z from the symbol and shows it.
            itemToShoot.SetActive(false);
            itemToShoot.transform.parent = parent;

            var tween = itemToShoot.transform.positionTo(duration, target);

            // Every arriving item tries the growing flow, but the guard lets only the first start
            // it. Particle systems are detached and stopped, leaving their particles to play out;
            // other items are destroyed.
            var t = tween.setOnCompleteHandler(delegate(AbstractGoTween tween2) {
                tryStartingGrowingAnimtion();
                var tr = (Transform)tween2.target;
                var gameObject = tr.gameObject;
                if (isParticleSystem) {
                    var systems = gameObject.GetComponentsInChildren<ParticleSystem>();
                    foreach (var system in systems) {
                        system.transform.parent = null;
                        system.Stop();
                    }
                } else {
                    DestroyImmediate(gameObject);
                }
            });
            tween.setOnInitHandler(delegate(AbstractGoTween tween2) {
                var tr = (Transform)tween2.target;
                tr.position = tr.parent.position + new Vector3(0, 0, -4);
                tr.gameObject.SetActive(true);
            });
            Go.addTween(tween);
            // The item shrinks to 0.4 scale over the same time it flies.
            Go.addTween(itemToShoot.transform.scaleTo(duration, 0.4f));
        }
        
        public void openInstructions() 
        {
            // Passes the sprite id of the symbol now being collected to the instructions screen.
            if (isEnabled)
            {
                this.isEnabled = false;
                var instractionsScreen = Instantiate(instructionsScreenPrefab);
                var screen = instractionsScreen.GetComponent<SymbolSideBarInstructionScreen>();
                screen.setSprite(symbolSprite.spriteId);
    			screen.OnClose += delegate{
                    setIsEnabled(true);
                };
            }
        }
    }
}
