/*
 * Runs a free-spin bonus popup: it grows in, brings in the cannon and wheel artwork, spins the
 * symbol wheel, waits for the player to fire, then highlights the landed symbol and offers a close
 * button. Construct takes the chosen symbol from the win's side-experience data and hands it to
 * the wheel. Control moves through callbacks: the open tween starts startBeginningAnimation, the
 * fire button fires the cannon, the cannon's finishedFire stops the wheel, the wheel's onComplete
 * starts playEndAnimation, and the cannon's finishedSlideOut shows the close button, whose click
 * calls finish.
 */
namespace MelriRia
{
    using UnityEngine;
    using System.Collections;
    using System.Collections.Generic;

    public class PandaPiratesSymbolOddsScatterChangePopup : MonoBehaviour, IScatterWinScreen{
        public tk2dUIItem closeButton;
        public tk2dUIItem fireButton;
        private GameObject closebutton;
        public CannonController cannon;
        public SymbolWheelController symbolWheel;
        private GameObject button;
        public UnityEngine.GameObject openningTitle;
        public UnityEngine.GameObject closingTitle;
        public UnityEngine.GameObject freeSpinsHeaderStartPosition;
        public UnityEngine.GameObject freeSpinsHeaderPosition;
        public UnityEngine.SpriteRenderer spins15;
        public UnityEngine.SpriteRenderer spins10;
        public UnityEngine.SpriteRenderer spins5;
        public UnityEngine.GameObject symbolsBackgroundStartPosition;
        public UnityEngine.GameObject symbolsBackground;
        [SerializeField]
        private Material highlightMat;

        private AudioSource pirateLoopSource;
        public AudioClip pirateLoop;

        public AudioClip explotionSound;

        public AudioClip winSound;

        public AudioClip lifeOnTheOpenSeas;

        public GameObject center;

        /// <summary>
        /// Caller's callback from Construct; finish only acts when it is non-null.
        /// </summary>
        private System.Action complete;

        private int chosenSymbolIndex;

        private List<int> scatterList;

        private SymbolOddsScatterChangeSideExperienceResultData symbolOddsResult;

        private IWin win;

        /// <summary>
        /// Backing value animated by shineSymbol; both shine tweens share it, so each starts from
        /// wherever the previous one left it.
        /// </summary>
        private float shiny;

        /// <summary>
        /// shineSymbol tweens this property through its name string, so renaming it breaks the
        /// shine.
        /// </summary>
        public float shinniness{
            get { return this.shiny; }
            set { this.shiny = value;}
        }

        private void Awake(){
            this.scatterList = new List<int>();
            // Starts at zero scale so nothing shows until Start grows it to full size.
            this.transform.localScale = new Vector3(0f, 0f, 1f);
        }

        private void Start(){
            this.openningTitle.transform.localScale = new Vector3(0f, 0f, 1f);
            // Firing stops the wheel and the wheel's stop starts the end animation, so the outcome
            // is only revealed after the player fires.
            this.closeButton.OnClick += finish;
            this.cannon.finishedFire += this.symbolWheel.StopSpin;
            this.symbolWheel.onComplete += this.StartEndAnimation;
            this.cannon.finishedSlideOut += this.showCloseButton;
            SoundManager.sharedManager().crossInBackgroundMusic(pirateLoop);
            GoTween tween = this.transform.scaleTo(0.5f, Vector3.one);
            Go.addTween(tween);
            // After the 0.5 second grow, completeHandler starts the opening sequence.
            tween.setOnCompleteHandler(completeHandler);
        }

        private void fire(){
            // Unsubscribed first so repeated taps fire only once per popup.
            fireButton.OnClick -= fire;
            SoundManager.sharedManager().playEffectFromClip(explotionSound);
            cannon.Fire();
            GoTween shake = transform.shake(1, new Vector3(4f, 4f, 0));
        }

        IEnumerator startBeginningAnimation(){
            float duration = 1f;

            // The shake, button pop, cannon slide and background slide all start together and
            // share the one second duration.
            GoTween shake = transform.shake(duration, new Vector3(2f, 2f, 0));
            fireButton.gameObject.SetActive(true);
            GoTween buttonTween = fireButton.gameObject.transform.scaleTo(0.5f,Vector3.one);
            buttonTween.easeType = GoEaseType.BounceOut;
            cannon.SlideIn(duration);

            //Fill The Container
            symbolsBackground.gameObject.SetActive(true);
            GoTween contTween = symbolsBackground.transform.localPositionTo(duration, symbolsBackgroundStartPosition.transform.localPosition);

            // The win amount picks the header: 5, 10 or 15 free spins show the matching sprite,
            // and any other amount shows none.
            long freeSpins = win.getWinAmount();
            switch(freeSpins){
                case 5:
                    spins5.gameObject.SetActive(true);
                    GoTween headerTween5 = spins5.gameObject.transform.localPositionTo(duration, freeSpinsHeaderPosition.transform.localPosition);
                    break;
                case 10:
                    spins10.gameObject.SetActive(true);
                    GoTween headerTween10 = spins10.gameObject.transform.localPositionTo(duration, freeSpinsHeaderPosition.transform.localPosition);
                    break;
                case 15:
                    spins15.gameObject.SetActive(true);
                    GoTween headerTween15 = spins15.gameObject.transform.localPositionTo(duration, freeSpinsHeaderPosition.transform.localPosition);
                    break;
            }

            // From here the title bounces in over 1 second, pulses once to 0.97 and back at 0.3
            // seconds each, shrinks away over 1 second, then the wheel spins and the fire button
            // is enabled one second later, about 4.6 seconds after this wait begins.
            yield return new WaitForSeconds(duration);

            GoTween scaleTween = this.openningTitle.transform.scaleTo(1f, Vector3.one);
            scaleTween.easeType = GoEaseType.BounceOut;

            yield return new WaitForSeconds(1f);//wait for some sec and stop
            // complete() snaps each tween to its target before the next one, so the following
            // tween starts from the exact intended scale.
            scaleTween.complete();

            float tempAnimTime = .30f;
            // Runs once; the bound sets how many pulses the title makes.
            for(int i=0; i<1;i++)
            {
                scaleTween = this.openningTitle.transform.scaleTo(tempAnimTime, new Vector3(0.97f, 0.97f, 1f));
                scaleTween.easeType = GoEaseType.QuadInOut;
                yield return new WaitForSeconds(tempAnimTime);
                scaleTween.complete();
                scaleTween = this.openningTitle.transform.scaleTo(tempAnimTime, Vector3.one);
                scaleTween.easeType = GoEaseType.QuadInOut;
                yield return new WaitForSeconds(tempAnimTime);
                scaleTween.complete();
            }

            scaleTween = this.openningTitle.transform.scaleTo(1f, Vector3.zero);
            scaleTween.easeType = GoEaseType.QuadInOut;
            yield return new WaitForSeconds(1f);

            scaleTween.complete();
            startAnimation();

            yield return new WaitForSeconds(1f);
            // The fire button is only wired here, after the wheel is spinning, so the player
            // cannot fire before the spin starts.
            this.fireButton.OnClick += fire;
        }

        private void startAnimation(){
            this.symbolWheel.Spin();
        }

        private void StartEndAnimation(){
            StartCoroutine("playEndAnimation");
        }

        IEnumerator playEndAnimation(){
            SoundManager.sharedManager().fadeOutSecondryBackgroundMusic();
            SoundManager.sharedManager().playEffectFromClip(winSound);
            AudioSource sound = SoundManager.sharedManager().playEffectFromClip(lifeOnTheOpenSeas);


            //Selected Symbol In Middle
            int reelSymbolIndex = this.symbolWheel.GetCannonSymbolIndex();
            MeshRenderer symbolRenderer = this.symbolWheel.symbols[reelSymbolIndex].gameObject.GetComponent<MeshRenderer>();
            symbolRenderer.material = this.highlightMat;
            // The symbol shines toward 0.5 while shrinking to 0.9 over 0.3 seconds, then from 0.5
            // seconds shines back to 0 and returns to full scale.
            shineSymbol(0.5f, symbolRenderer, 0.3f);

            GoTween scaleTween = this.symbolWheel.symbols[reelSymbolIndex].gameObject.transform.scaleTo(0.3f, new Vector3(0.9f, 0.9f, 1f));

            yield return new WaitForSeconds(0.5f);
            shineSymbol(0f, symbolRenderer, 0.3f);
            scaleTween.complete();

            scaleTween = this.symbolWheel.symbols[reelSymbolIndex].gameObject.transform.scaleTo(0.3f, new Vector3(1f, 1f, 1f));
            yield return new WaitForSeconds(1f);

            scaleTween.complete();

            // Every other symbol is destroyed one at a time, 0.1 seconds apart; with six symbols
            // that is five removals over half a second.
            for(int i=0;i<this.symbolWheel.symbols.Count;i++){
                if(i != reelSymbolIndex){
                    yield return new WaitForSeconds(0.1f);
                    Destroy(this.symbolWheel.symbols[i].gameObject);
                }
            }

            yield return new WaitForSeconds(1f);
            Destroy(this.symbolWheel.symbols[reelSymbolIndex].gameObject);

            //closing animation
            GoTween closeScaleTween = this.closingTitle.transform.scaleTo(1f, Vector3.one);
            closeScaleTween.easeType = GoEaseType.BounceOut;

            yield return new WaitForSeconds(1f);//wait for some sec and stop
            closeScaleTween.complete();

            float closeTempAnimTime = .30f;
            for(int i=0; i< 1;i++)
            {
                closeScaleTween = this.closingTitle.transform.scaleTo(closeTempAnimTime, new Vector3(0.97f, 0.97f, 1f));
                closeScaleTween.easeType = GoEaseType.QuadInOut;
                yield return new WaitForSeconds(closeTempAnimTime);
                closeScaleTween.complete();
                closeScaleTween = this.closingTitle.transform.scaleTo(closeTempAnimTime, Vector3.one);
                closeScaleTween.easeType = GoEaseType.QuadInOut;
                yield return new WaitForSeconds(closeTempAnimTime);
                closeScaleTween.complete();
            }

            // The fire button shrinks away while the cannon slides out; the slide-out's
            // finishedSlideOut then brings in the close button.
            GoTween scaleDownTween = this.fireButton.gameObject.transform.scaleTo(0.5f, Vector3.zero);
            scaleDownTween.easeType = GoEaseType.BackIn;
            scaleDownTween.setOnCompleteHandler((AbstractGoTween tween)=>{
                this.fireButton.gameObject.SetActive(false);
            });

            this.cannon.SlideOut(0.5f);
        }

        /// <summary>
        /// Tweens shinniness linearly to shineAmount over duration and on each update writes a grey
        /// _Color of shinniness + 0.5, so 0.5 gives (1,1,1,1) and 0 gives (0.5,0.5,0.5,1).
        /// </summary>
        private void shineSymbol(float shineAmount, MeshRenderer rend, float duration){
            GoTweenConfig shineFalloffLevelConfig = new GoTweenConfig();
            shineFalloffLevelConfig.setEaseType(GoEaseType.Linear);

            FloatTweenProperty falloffLevelFloatTweenProperty = new FloatTweenProperty("shinniness", shineAmount);
            GoTweenConfig weightFalloffLevelConfig = shineFalloffLevelConfig.addTweenProperty(falloffLevelFloatTweenProperty);
            GoTween shineFalloffLevelTween = new GoTween(this, duration, weightFalloffLevelConfig);

            shineFalloffLevelTween.setOnUpdateHandler( (AbstractGoTween tween) => {
                rend.material.SetVector("_Color",new Vector4(this.shinniness+0.5f,this.shinniness+0.5f,this.shinniness+0.5f,1));
            });

            Go.addTween(shineFalloffLevelTween);
        }

        private void showCloseButton(){
            this.closeButton.gameObject.SetActive(true);
            GoTween sizeTween = this.closeButton.transform.scaleTo(0.5f, Vector3.one);
            sizeTween.easeType = GoEaseType.BounceOut;
        }

        /// <summary>
        /// Reports completion, switches to the spin sound and destroys the popup; with no callback
        /// set, the click does nothing.
        /// </summary>
        private void finish(){
            if(this.complete!=null){
                this.complete();
                SoundManager.sharedManager().crossInSpinSound();
                Object.Destroy(this.gameObject);
            }
        }

        /// <summary>
        /// Must run after Awake, which creates scatterList, and before the open tween ends, since
        /// startBeginningAnimation reads win.
        /// </summary>
        public void Construct(MachineSettings machineSettings, IWin win, System.Action onComplete){
            foreach(ISideExperienceResultData sideExperienceResultData in win.SideExperienceResultData){
                if(sideExperienceResultData.type==SideExperienceDataType.SYMBOL_ODDS_SCATTER_CHANGE){
                    this.symbolOddsResult = (SymbolOddsScatterChangeSideExperienceResultData)sideExperienceResultData;
                    this.win = win;
                    // Fills symbol numbers 1 to the symbol count, then removes the chosen one:
                    // with six symbols and chosen 3 the list becomes 1, 2, 4, 5, 6.
                    for(int i=1; i<=this.symbolWheel.symbols.Count;i++){
                        this.scatterList.Add(i);
                    }
                    this.chosenSymbolIndex = symbolOddsResult.ChosenSymbol;
                    this.symbolWheel.Setup(this.chosenSymbolIndex);
                    this.scatterList.Remove(this.symbolOddsResult.ChosenSymbol);
                }
            }
            // Stored even when no entry matched, in which case win stays null.
            this.complete = onComplete;
        }

        private void completeHandler(AbstractGoTween tween){
            StartCoroutine("startBeginningAnimation");	
        }


    }
}
