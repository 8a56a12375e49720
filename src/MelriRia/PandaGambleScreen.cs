/*
 * Runs a risk-wheel bonus round. The player picks a stake between half and all of a given amount,
 * and a slider choice that marks a number of wheel slices as winners. A spin asks the onGamble
 * callback for the result, then tweens the wheel to land on a slice that matches it. Show must be
 * called with the amount and payout factor before the player acts. Awake wires the buttons and
 * gamble unwires them, so only one spin can start. After the wheel stops, a win or lose animation
 * runs; onClose then closes the Screen and passes the result, with the unrisked part added back,
 * to onScreenClose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace MelriRia
{
    [RequireComponent(typeof(Screen))]
    public class PandaGambleScreen : MonoBehaviour, IGambleScreen
    {
        /// <summary>
        /// PlayerPreferencesWriter key behind the info screen checkbox; while it holds true, Start
        /// does not open the info screen.
        /// </summary>
        private const string DO_NOT_SHOW_INFO_AGAIN = "do_not_show_panda_gamble_info_again";
        public tk2dCameraAnchor topRight, topLeft, bottomBar;
        //main
        public tk2dUIItem spinButton, wheelSpinButton, increaseBetButton, decreaseBetButton, backButton, infoButton;
        public tk2dSprite increaseBetButtonSprite, decreaseBetButtonSprite, wheelSpinButtonSprite;
        public TextMeshPro spinButtonText, riskedAmount, potentialWinAmount;
        public SliderController slider;
        private Func<float, long, IGambleResult> onGambleFunc;
        public GameObject coinPile, lowestCoinPosition, highestCoinPosition;
        public float pandaBackZ = -2;
        public float pandaFrontZ = -7.01f;
        public PandaAnimationController pandaAnimation;
        public PandaGambleDragonController dragon;
        public List<tk2dSprite> slices;
        /// <summary>
        /// Filled by setSlices with the yellow slices (bigWinners) and the white ones
        /// (littleWinners); setChosenEndRotation picks the landing slice from one of the two lists.
        /// </summary>
        private List<GameObject> bigWinners;
        private List<GameObject> littleWinners;
        /// <summary>
        /// z angle in degrees of the chosen slice's parent; the spin and stop tweens use it as the
        /// wheel's target angle.
        /// </summary>
        private float chosenEndRotation;
        /// <summary>
        /// Whole number from 1 to 12, set on each spin; the final settle tween turns the wheel this
        /// many degrees past the main spin.
        /// </summary>
        private float randomWheelSpinAngle;
        public GameObject wheel;
        public ParticleSystem spinSparkles;
        /// <summary>
        /// tween1 is the main wheel spin, tween2 the screen shake and tween3 the settle turn;
        /// stopWheel destroys whichever of them exists.
        /// </summary>
        private GoTween tween1;
        private GoTween tween2;
        private GoTween tween3;

        public GameObject winScreen;
        public tk2dUIItem collectButton;
        public TextMeshPro winScreenFinalAmount;
        public ParticleSystem coinWinParticle;
        private GoTweenChain collectChain;

        public GameObject infoScreen;
        public tk2dUIItem infoCheckBoxButton;
        public tk2dUIItem infoContinueButton;
        public tk2dSprite infoCheck;
        public SpriteRenderer darkBG;
        private bool gambleClicked;

        /// <summary>
        /// Amount passed to Show; the stake may range from half of it up to all of it.
        /// </summary>
        private long currentSpendingNotLimited;
        /// <summary>
        /// Payout factor from Show; calculateMultiplier divides it by the share of winning slices.
        /// </summary>
        private float constantGamblePayout;
        /// <summary>
        /// Slider index; slices 0 through this index are winners, so index + 1 is the number of
        /// winning slices.
        /// </summary>
        private int currentMultiplierIndex;
        /// <summary>
        /// Current stake. Show sets it to the full amount, and increaseBet and decreaseBet move it.
        /// </summary>
        private long amountToSpend;
        
        private Screen screen;
        private IGambleResult gambleResult;
        private Action<IGambleResult> onScreenCloseAction;

        private AudioSource wheelSound;
        public Action<IGambleResult> onScreenClose {
            get { return onScreenCloseAction; }
            set { onScreenCloseAction = value; }
        }

        public AudioClip backgroundMusic, clickSpinSound, clickWheelSound, loseSound, winSound, spinSound, betIncreaseSound, betDecreaseSound;
        public List<AudioClip> sliderClickSounds;

        /// <summary>
        /// Handlers are added once here. gamble removes all of them except the collect handler when
        /// a spin begins, so the bet cannot change during a spin.
        /// </summary>
        void Awake()
        {
            bigWinners = new List<GameObject>();
            littleWinners = new List<GameObject>();

            spinButton.OnClick += gamble;
            wheelSpinButton.OnClick += gamble;
            increaseBetButton.OnClick += increaseBet;
            decreaseBetButton.OnClick += decreaseBet;
            slider.onSetSlider += setSlider;
            backButton.OnClick += onClose;
            collectButton.OnClick += onClose;
            infoButton.OnClick += showInfoScreen;
            infoContinueButton.OnClick += hideInfoScreen;
            infoCheckBoxButton.OnClick += checkDoNotShowInfoAgain;
            
            // Default result, so wheelStopped and onClose have an object to read before any spin.
            gambleResult = new GambleResult();
        }

        void Start()
        {
            topLeft.AnchorCamera = Camera.main;
            topRight.AnchorCamera = Camera.main;
            bottomBar.AnchorCamera = Camera.main;
            screen = GetComponent<Screen>();
            gambleResult.winAmount = 0;
            spinButtonText.text = Localization.GetValue(L.SPIN);

            // A missing key counts as unchecked, so on the first visit the info screen opens; the
            // check sprite mirrors the stored value.
            bool wasChecked = false;
            if (PlayerPreferencesWriter.HasKey(DO_NOT_SHOW_INFO_AGAIN)) {
                wasChecked = PlayerPreferencesWriter.GetBool(DO_NOT_SHOW_INFO_AGAIN);
            }
            if (!wasChecked) {
                showInfoScreen();
            }
            
            if (wasChecked) {
                infoCheck.gameObject.SetActive(true);
            }
            else {
                infoCheck.gameObject.SetActive(false);
            }
            
            startBkMusic();
        }
        
        public void startBkMusic()
        {
            SoundManager.sharedManager().crossInBackgroundMusic(backgroundMusic);
        }

        private void clickSpin()
        {
            SoundManager.sharedManager().playEffect(clickSpinSound);
            gamble();

        }

        private void clickSpinWheel()
        {
            SoundManager.sharedManager().playEffect(clickWheelSound);
            gamble();
        }

        /// <summary>
        /// Locks all input before asking for the result. The chance passed to onGamble is the
        /// winning slice share: with 12 slices and index 2 it is 3 / 12 = 0.25. A positive
        /// winAmount counts as a win, chooses a yellow landing slice and spins the wheel. If
        /// onGamble is unset, the controls stay locked.
        /// </summary>
        private void gamble()
        {
            gambleClicked = true;
            spinButton.OnClick -= gamble;
            wheelSpinButton.OnClick -= gamble;
            increaseBetButton.OnClick -= increaseBet;
            decreaseBetButton.OnClick -= decreaseBet;
            slider.onSetSlider -= setSlider;
            backButton.OnClick -= onClose;
            infoButton.OnClick -= showInfoScreen;
            
            spinButton.enabled = false;
            wheelSpinButton.enabled = false;
            increaseBetButton.enabled = false;
            increaseBetButtonSprite.color = Color.gray;
            decreaseBetButton.enabled = false;
            decreaseBetButtonSprite.color = Color.gray;
            slider.Disable();
            backButton.enabled = false;
            infoButton.enabled = false;
            if (onGamble != null) {
                float gambleChance = (float) (currentMultiplierIndex + 1) / (float) slices.Count;
                gambleResult = onGamble(gambleChance, amountToSpend);
                bool pandaWin = gambleResult.winAmount > 0;
                this.setChosenEndRotation (pandaWin);
                this.spinWheel(pandaWin);
            }
        }

        /// <summary>
        /// The int overload of Random.Range excludes the upper bound, so any slice in the matching
        /// list can be chosen. The angle comes from the slice's parent transform.
        /// </summary>
        private void setChosenEndRotation(bool isPositiveWin)
        {
            int winIndex = 0;
            if (isPositiveWin) {
                winIndex = UnityEngine.Random.Range(0, bigWinners.Count);
                this.chosenEndRotation = bigWinners[winIndex].gameObject.transform.parent.localRotation.eulerAngles.z;
            } else {
                winIndex = UnityEngine.Random.Range(0, littleWinners.Count);
                this.chosenEndRotation = littleWinners[winIndex].gameObject.transform.parent.localRotation.eulerAngles.z;
            }
        }
            
        /// <summary>
        /// The wheel turns a relative -5400 - chosenEndRotation degrees (15 full turns plus the
        /// slice angle) over 8 s. The settle turn then adds randomWheelSpinAngle and calls
        /// wheelStopped. The spin buttons act as Stop buttons until DisableStopSpin runs at 0.7 × 8
        /// = 5.6 s; after that the spin runs to its end.
        /// </summary>
        private void spinWheel(bool isWinning)
        {
            wheelSound = SoundManager.sharedManager().playEffectFromClip(spinSound);

            // The int overload returns 1 to 12, never 13.
            this.randomWheelSpinAngle = UnityEngine.Random.Range(1, 13);
            
            float wheelSpinTime = 8;
            Invoke("DisableStopSpin", wheelSpinTime * 0.7f);
            
            spinButton.enabled = true;
            wheelSpinButton.enabled = true;
            spinButton.OnClick += stopWheel;
            wheelSpinButton.OnClick += stopWheel;
            spinButtonText.text = Localization.GetValue("S.Stop");
            
            tween1 = wheel.transform.localRotationTo (wheelSpinTime, new Vector3 (0f, 0f, -5400f - chosenEndRotation), true);
            tween1.easeType = GoEaseType.CubicInOut;

            tween2 = base.transform.shake (wheelSpinTime, new Vector3 (2f, 2f, 0f), GoShakeType.Position, 1, false);
            tween2.easeType = GoEaseType.QuadInOut;

            tween1.setOnCompleteHandler((AbstractGoTween tween2) => {
                float z = wheel.transform.rotation.eulerAngles.z;

                this.tween3 = wheel.transform.rotationTo (1.5f, new Vector3 (0f, 0f, z + randomWheelSpinAngle), false);
                tween3.easeType = GoEaseType.QuadInOut;
                tween3.setOnCompleteHandler((AbstractGoTween tween3) => {

                    this.wheelStopped ();

                });
            });

            dragon.Shake(wheelSpinTime);
            
            spinSparkles.Play();
        }

        /// <summary>
        /// stopWheel also calls this, so Stop can be pressed only once per spin.
        /// </summary>
        private void DisableStopSpin()
        {
            spinButton.OnClick -= stopWheel;
            wheelSpinButton.OnClick -= stopWheel;
            spinButton.enabled = false;
            wheelSpinButton.enabled = false;
            wheelSpinButtonSprite.color = Color.gray;
        }

        /// <summary>
        /// Replaces the rest of the spin with a 3 s ease-out to the same slice. The spin sound
        /// fades over the same 3 s, and the dragon gets a closing wobble of the same length.
        /// </summary>
        private void stopWheel()
        {
            if (tween1 != null) {
                tween1.destroy();
            }
            if (tween2 != null) {
                tween2.destroy();
            }
            if (tween3 != null) {
                tween3.destroy();
            }

            DisableStopSpin();
            float duration = 3;
            SoundManager.sharedManager().FadeSource(wheelSound, duration, 0);

            // Killing by target also removes tweens on the wheel or on this object that the fields
            // do not hold.
            Go.killAllTweensWithTarget (wheel.transform);
            Go.killAllTweensWithTarget(transform);

            GoTween goTween1 = base.transform.shake (duration, new Vector3 (1.3f, 1.3f, 0), GoShakeType.Position, 1, false);
            goTween1.easeType = GoEaseType.QuadOut;
            float currentRotation = wheel.transform.localRotation.eulerAngles.z;
            // The extra -360 forces at least one more full turn. The turn is relative, so the current
            // angle is taken off and the wheel rests on the chosen slice whenever Stop is pressed.
            var goTween2 = wheel.transform.localRotationTo (duration, new Vector3 (0f, 0f, -360f - chosenEndRotation - currentRotation), true);
            goTween2.easeType = GoEaseType.CubicOut;

            // Same settle turn as in spinWheel, so a stopped spin also ends in wheelStopped.
            goTween2.setOnCompleteHandler((AbstractGoTween tween2) => {

                float z = wheel.transform.rotation.eulerAngles.z;

                this.tween3 = wheel.transform.rotationTo (1.5f, new Vector3 (0f, 0f, z + randomWheelSpinAngle), false);
                tween3.easeType = GoEaseType.QuadInOut;
                tween3.setOnCompleteHandler((AbstractGoTween tween3) => {

                    this.wheelStopped();

                });
            });
            
            dragon.StopShake(duration);
        }

        /// <summary>
        /// Uses the same winAmount &gt; 0 test as gamble, so the ending matches the slice group the
        /// wheel landed on.
        /// </summary>
        private void wheelStopped()
        {
            spinSparkles.Stop();
            if (gambleResult.winAmount > 0) {
                StartCoroutine(showWinScreen());
            } else {
                StartCoroutine(showLoseScreen());
            }
        }

        IEnumerator showLoseScreen()
        {
            // show lose animation
            SoundManager.sharedManager().playEffect(loseSound);
            pandaAnimation.Lose();
            yield return new WaitForSeconds(3);
            onClose();
        }
        
        /// <summary>
        /// The amount shown is computed here from the multiplier and the stake, not read from
        /// gambleResult. The win screen grows from zero scale in 0.5 s while the background fades
        /// to 0.6 alpha. The coin particles and the collect button pulse (0.97 to 1 scale,
        /// iterations -1) start only after it is fully grown, and the pulse runs until onClose
        /// destroys collectChain.
        /// </summary>
        IEnumerator showWinScreen()
        {
            // show win light animation
            SoundManager.sharedManager().playEffect(winSound);
            pandaAnimation.Win();
            yield return new WaitForSeconds(2);
            winScreenFinalAmount.text = Tools.getNumericFormatString((long) (calculateMultiplier(currentMultiplierIndex + 1) * amountToSpend));
            winScreen.gameObject.transform.localScale = new Vector3(0, 0, 1);
            winScreen.SetActive(true);
            GoTweenCollectionConfig config = new GoTweenCollectionConfig();
            config.loopType = GoLoopType.PingPong;
            config.iterations = -1;
            collectChain = new GoTweenChain(config);
            GoTweenChain append1 =
                collectChain.append(collectButton.transform.scaleTo(1f, new Vector3(0.97f, 0.97f, 1f), false));
            GoTweenChain append2 =
                collectChain.append(collectButton.transform.scaleTo(1f, new Vector3(1f, 1f, 1f), false));
            
            darkBG.color = new Color(darkBG.color.r, darkBG.color.g, darkBG.color.b, 0);
            darkBG.gameObject.SetActive(true);
            GoTween fadeTween = darkBG.Fade(0.5f, 0.6f);
            GoTween scaleTo = winScreen.transform.scaleTo(0.5f, Vector3.one, false);
            scaleTo.setOnCompleteHandler(tween =>
            {
                coinWinParticle.Play();
                collectChain.play();
            });
            Go.addTween(fadeTween);
        }

        /// <summary>
        /// Brings the panda forward to pandaFrontZ, grows the info screen from zero scale in 0.5 s
        /// and fades the background to 0.6 alpha. hideInfoScreen reverses each of these steps.
        /// </summary>
        private void showInfoScreen()
        {
            pandaAnimation.gameObject.transform.localPosition = new Vector3(pandaAnimation.gameObject.transform.localPosition.x, pandaAnimation.gameObject.transform.localPosition.y, pandaFrontZ);
            infoScreen.gameObject.transform.localScale = new Vector3(0, 0, 1);
            infoScreen.SetActive(true);
            darkBG.color = new Color(darkBG.color.r, darkBG.color.g, darkBG.color.b, 0);
            darkBG.gameObject.SetActive(true);
            GoTween fadeTween = darkBG.Fade(0.5f, 0.6f);
            GoTween scaleTo = infoScreen.transform.scaleTo(0.5f, Vector3.one, false);
            Go.addTween(fadeTween);
        }

        /// <summary>
        /// Both objects are deactivated only in their completion handlers, so they stay visible
        /// until their 0.5 s tweens end.
        /// </summary>
        private void hideInfoScreen()
        {
            pandaAnimation.gameObject.transform.localPosition = new Vector3(pandaAnimation.gameObject.transform.localPosition.x, pandaAnimation.gameObject.transform.localPosition.y, pandaBackZ);
            GoTween fadeTween = darkBG.Fade(0.5f, 0f);
            fadeTween.setOnCompleteHandler(tween =>
            {
                darkBG.gameObject.SetActive(false);
            });
            GoTween matchToParent = infoScreen.transform.scaleTo(0.5f, new Vector3(0, 0, 1), false);
            matchToParent.setOnCompleteHandler(tween =>
            {
                infoScreen.SetActive(false);
            });
            Go.addTween(fadeTween);
        }
        
        /// <summary>
        /// Flips the stored flag, treating a missing key as false, so the first press stores true;
        /// the check sprite follows the new value.
        /// </summary>
        private void checkDoNotShowInfoAgain()
        {
            bool wasChecked = false;
            if (PlayerPreferencesWriter.HasKey(DO_NOT_SHOW_INFO_AGAIN)) {
                wasChecked = PlayerPreferencesWriter.GetBool(DO_NOT_SHOW_INFO_AGAIN);
            }

            if (wasChecked) {
                PlayerPreferencesWriter.SetBool(DO_NOT_SHOW_INFO_AGAIN, !wasChecked);
                infoCheck.gameObject.SetActive(false);
            }
            else {
                PlayerPreferencesWriter.SetBool(DO_NOT_SHOW_INFO_AGAIN, !wasChecked);
                infoCheck.gameObject.SetActive(true);
            }
        }


        /// <summary>
        /// chosenItemIndex is the count of winning slices, not a zero-based index; callers pass
        /// currentMultiplierIndex + 1.
        /// </summary>
        private double calculateMultiplier(int chosenItemIndex)
        {
            double chanceF = (double) chosenItemIndex / (double) slices.Count; // 12/50 = 0,24
            double multiplier = constantGamblePayout / chanceF; // 2/0,24 = 8,33
            return multiplier;
        }

        /// <summary>
        /// Steps up by a fifth of the full amount and clamps at the full amount: with 1000, the
        /// stake goes 500 → 700 → 900 → 1000.
        /// </summary>
        private void increaseBet()
        {
            if (amountToSpend >= currentSpendingNotLimited) {
                return;
            }
            
            amountToSpend += (long) (currentSpendingNotLimited * 0.2f);
            if (amountToSpend > currentSpendingNotLimited) {
                amountToSpend = currentSpendingNotLimited;
            }

            setBet();
            
            setPotentialWin();
            
            SoundManager.sharedManager().playEffect(betIncreaseSound);
        }

        /// <summary>
        /// Steps down by a fifth and clamps at half, using integer division: 1000 → 800 → 600 →
        /// 500; with 999 the floor is 499.
        /// </summary>
        private void decreaseBet()
        {
            if (amountToSpend > (currentSpendingNotLimited / 2)) {
                amountToSpend -= (long) (currentSpendingNotLimited * 0.2);
                if (amountToSpend < (currentSpendingNotLimited / 2)) {
                    amountToSpend = (currentSpendingNotLimited / 2);
                }

                setBet();
                
                SoundManager.sharedManager().playEffect(betDecreaseSound);
            }
        }

        /// <summary>
        /// Greys out increase at the full amount and decrease at half or below, so the two buttons
        /// bound the stake range that increaseBet and decreaseBet keep.
        /// </summary>
        private void setBet()
        {
            
            riskedAmount.text = Tools.getNumericFormatString((float) amountToSpend);
            
            if (amountToSpend >= currentSpendingNotLimited) {
                increaseBetButton.enabled = false;
                increaseBetButtonSprite.color = Color.gray;
            } else {
                increaseBetButton.enabled = true;
                increaseBetButtonSprite.color = Color.white;
            }

            if (amountToSpend <= (currentSpendingNotLimited / 2)) {
                decreaseBetButton.enabled = false;
                decreaseBetButtonSprite.color = Color.gray;
            } else {
                decreaseBetButton.enabled = true;
                decreaseBetButtonSprite.color = Color.white;
            }
            
            setPotentialWin();
        }

        /// <summary>
        /// Potential win is multiplier × stake, truncated to long. With payout 2, 12 slices and
        /// index 2, the multiplier is 2 / (3/12) = 8, so a stake of 500 gives 4000.
        /// </summary>
        private void setPotentialWin()
        {
            potentialWinAmount.text = Tools.getNumericFormatString((long) (this.calculateMultiplier(currentMultiplierIndex + 1) * amountToSpend));
        }

        /// <summary>
        /// sliderClickSounds needs one clip for every slider index.
        /// </summary>
        private void setSlider(int multiplierIndex)
        {
            SoundManager.sharedManager().playEffect(sliderClickSounds[multiplierIndex]);
            currentMultiplierIndex = multiplierIndex;
            this.setSlices();
            
            setPotentialWin();
            moveCoinPile(multiplierIndex);
        }

        /// <summary>
        /// A higher index lowers the pile: multiplierPercent = 1 - index / (count - 2), so with 12
        /// slices index 0 sits at the highest position and index 10 at the lowest. Earlier tweens
        /// are killed first, so quick slider moves do not overlap.
        /// </summary>
        private void moveCoinPile(int multiplierIndex)
        {
            Go.killAllTweensWithTarget(coinPile.transform);
            
            float duration = 0.3f;
            float multiplierPercent = 1 - ((float)multiplierIndex / (slices.Count -2));
            float heightDivider = highestCoinPosition.transform.localPosition.y - lowestCoinPosition.transform.localPosition.y;
            float yPositionFinal = lowestCoinPosition.transform.localPosition.y + heightDivider * multiplierPercent;
            Vector3 finalCoinPos = new Vector3(lowestCoinPosition.transform.localPosition.x, yPositionFinal, lowestCoinPosition.transform.localPosition.z);
            GoTween goTween1 = coinPile.transform.localPositionTo(duration, finalCoinPos, false);
            GoTween goTween2 = coinPile.transform.shake (duration, new Vector3 (7, 0, 0), GoShakeType.Position, 1, false);
        }
        
        /// <summary>
        /// Both lists are rebuilt from scratch on each call, so no slice is ever listed twice or
        /// kept from an earlier choice.
        /// </summary>
        private void setSlices()
        {
            bigWinners.Clear();
            littleWinners.Clear();

            for (int i = 0; i < slices.Count; i++) {
                if (i < (currentMultiplierIndex + 1)) {
                    slices[i].SetSprite("PandaBonusGame_YellowSlice");
                    bigWinners.Add(slices[i].gameObject);
                }
                else {
                    bool successSet = slices[i].SetSprite("PandaBonusGame_WhiteSlice");
                    littleWinners.Add(slices[i].gameObject);
                }
            }
        }

        /// <summary>
        /// Starts at the full stake; both bet bounds are derived from currentWinAmount.
        /// </summary>
        public void Show(long currentWinAmount, float constantGamblePayout)
        {
            this.onScreenClose = onScreenClose;
            this.currentSpendingNotLimited = currentWinAmount;
            this.constantGamblePayout = constantGamblePayout;

            amountToSpend = currentSpendingNotLimited;
            setBet();
            setPotentialWin();
        }

        public Func<float, long, IGambleResult> onGamble {
            get { return onGambleFunc; }
            set { onGambleFunc = value; }
        }

        void onClose()
        {
            if (collectChain != null) {
                collectChain.destroy();
            }
            
            Go.killAllTweensWithTarget(coinPile.transform);
            Go.killAllTweensWithTarget(transform);
            SoundManager.sharedManager().fadeOutSecondryBackgroundMusic();
            screen.Close(() => {
                if (onScreenClose != null) {
                    // Adds the unrisked part back: with an amount of 1000, a stake of 600 and a
                    // winAmount of 3000, the result is 400 + 3000 = 3400; a loss with winAmount 0
                    // returns 400.
                    gambleResult.winAmount = (currentSpendingNotLimited - amountToSpend) + gambleResult.winAmount;
                    onScreenClose(gambleResult);    
                }
                
            });
        }
    }
}
