/*
 * Runs a disc-blasting bonus round. StartBonus sets the music and total, then pre-splits the total
 * into a list of per-disc amounts. The go button shrinks the instructions and opens the dragon's
 * mouth. HeadController's completion callback then starts the spawner inside the mouth bounds.
 * Each disc's destruction pays out the next list entry: it lowers the power bar, adds to the
 * score, and speeds up spawning as the list runs down. After the last entry, spawning stops and
 * endGame counts the final win up, then finishGame closes the screen and reports the total through
 * onBonusEnd.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace MelriRia.Bonuses
{
    public class DiscusBonus : AbstractBonus
    {
        /// <summary>
        /// Called once by finishGame with the total bonus amount, truncated to int.
        /// </summary>
        public Action<int> onBonusEnd = null;

        //Background with score counter
        public GameObject background;

        //Discus
        public List<GameObject> discPrefabs;

        //Spawner with configurations
        public GameObject discSpawnerprefab;
        private ISpawner discSpawner;
        private List<GameObject> currentDiscs;
        public int maxDiscsToExplode;
        /// <summary>
        /// Fraction of the whole bonus that the current disc's entry represents. It is recomputed
        /// on each destroyed disc.
        /// </summary>
        private float winBarPartRatio = 0;

        //Explosion
        public GameObject lightningPrefab;

        //Dragon head
        public GameObject headObject;
        private HeadController headController;
        public GameObject mouthLeft;
        public GameObject mouthRight;
        public GameObject mouthTop;
        public GameObject mouthBottom;

        //Power meter bar
        public PowerBarController powerBar;

        //Display of instruction screen
        public GameObject instructionScreen;
        public GameObject instructions;
        public ClickButton goButton;
        public GameObject darkenLayer;

        //Score counter
        private int score;
        public TextMeshPro scoreTextObject;
        private float totalBonusAmount;
        private float finalWin;

        //Final score
        public GameObject finalScore;
        public TextMeshPro finalScoreTextObject;
        public GameObject finalScoreAmount;

        //Camera for disc-click
        public Camera bonusCamera;

        /***AUDIO***/
        public AudioClip backGroundMusic; //"HeavenlyDragonBackgroundMusic"
        public AudioClip winBonusSound; //"BonusWinFanFare"
        public AudioClip mouthOpenSound; //"BonusMouthOpen"
        public AudioClip discFlightSound; //"BonusDiscFlight"
        public AudioClip discExplodeSound; //"BonusDiscExplode"

        private Screen screen;

        /// <summary>
        /// Set when the last entry is paid and again when the final count-up ends. discDestroyed
        /// returns early once it is set, so late hits pay nothing.
        /// </summary>
        private bool isGameFinished = false;
        private bool canAnimateBonus = false;
        private GoTween winAmountTween;

        /// <summary>
        /// Filled by StartBonus. _currentMessageIndex points at the entry the next destroyed disc
        /// will pay, and it stops on the last entry rather than moving past it.
        /// </summary>
        private List<BonusResultEntry> _bonusMassegesResults;
        private int _currentMessageIndex;

        /// <summary>
        /// Event wiring is done in Awake, so the go button, head and spawner callbacks are attached
        /// before Start or any external StartBonus call.
        /// </summary>
        private void Awake()
        {
            goButton.clicked += startGame;

            headController = headObject.GetComponent<HeadController>();
            headController.finishedPreperations += StartPlay;

            discSpawner = discSpawnerprefab.GetComponent<ISpawner>();
            discSpawner.itemGenerated += itemGenerated;

            currentDiscs = new List<GameObject>();
        }

        private void Start()
        {
            // This is the project's Screen component, used by finishGame to close the bonus. The
            // display class in Update is written as UnityEngine.Screen to tell the two apart.
            screen = GetComponent<Screen>();
            showInstructions();
        }

        private void Update()
        {
            scoreTextObject.text = score.ToString();

            // The press position is turned into world coordinates by the main camera. Those world
            // x and y are then used as a screen point for a ray from bonusCamera. The first
            // collider hit that carries an IClickableButton gets Clicked.
            if (Input.GetMouseButtonDown(0))
            {
                float screenWidthProportion = 1136.0f/UnityEngine.Screen.currentResolution.width;
                float sceenHeightProportion = 768.0f/UnityEngine.Screen.currentResolution.height;
                Vector2 mousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                Vector3 convertedVect =  Camera.main.ScreenToWorldPoint(mousePos);
                Ray ray = bonusCamera.ScreenPointToRay(new Vector2(convertedVect.x, convertedVect.y));
                RaycastHit hit;

                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.collider != null)
                    {
                        if (hit.collider.gameObject != null)
                        {
                            IClickableButton clickedButton = hit.collider.gameObject.GetComponent<IClickableButton>();
                            if (clickedButton != null)
                            {
                                clickedButton.Clicked();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Must run before any disc is destroyed, because discDestroyed reads _bonusMassegesResults
        /// by index. The generator is asked for at least 14 entries and given the total, the disc
        /// limit and LOWEST_BONUS_DENOMINATOR.
        /// </summary>
        public override void StartBonus(int scoreAmount, Action<int> onBonusEnd)
        {
            SoundManager.sharedManager().crossInBackgroundMusic(backGroundMusic);

            totalBonusAmount = scoreAmount;
            Debug.Log("Total win: " + totalBonusAmount);
            
            this.onBonusEnd = onBonusEnd;

            // The factory result is cast to LimitedLengthBonusResultsGenerator. Any other returned
            // type throws InvalidCastException here.
            var loResultsGenenrator = (LimitedLengthBonusResultsGenerator)BonusResultsGeneratorFactory.GetResultsGenerator(BonusResultsGeneratorFactory.BonusResultsGeneratorType.LimitedLength);
            loResultsGenenrator.isMinLengthStripRequest = true;
            loResultsGenenrator.MinimumLengthStrip = 14;
            _bonusMassegesResults = loResultsGenenrator.GenerateBonusResults(scoreAmount, maxDiscsToExplode, LOWEST_BONUS_DENOMINATOR);                
        }

        private void update()
        {
            scoreTextObject.text = score.ToString(); 
        }

        private void showInstructions()
        {
            darkenLayer.SetActive(true);
        }

        private void hideInstructions()
        {
            instructions.SetActive(false);
            goButton.gameObject.SetActive(false);
        }

        private void showFinalScore()
        {
            darkenLayer.SetActive(true);
            finalScore.SetActive(true);
            instructionScreen.SetActive(true);
        }

        /// <summary>
        /// Shrinks the instruction panel to zero over 0.3 s. When that finishes, it hides the panel
        /// and darken layer, plays the mouth sound and opens the mouth. The mouth tween's
        /// completion then calls StartPlay.
        /// </summary>
        private void startGame()
        {
            GoTween scaleGoTween = instructionScreen.transform.scaleTo(0.3f, Vector3.zero);
            scaleGoTween.setOnCompleteHandler(tween =>
            {
                instructionScreen.SetActive(false);
                darkenLayer.SetActive(false);

                AudioSource mouth = SoundManager.sharedManager().playEffectFromClip (mouthOpenSound);
                headController.OpenMouth();
            });
        }

        /// <summary>
        /// The spawn area is the rectangle spanned by the marker objects' local positions: left and
        /// right give x, and top and bottom give y.
        /// </summary>
        private void StartPlay()
        {
            discSpawner.SetSpawnBoundries(mouthLeft.transform.localPosition.x, mouthRight.transform.localPosition.x, mouthTop.transform.localPosition.y, mouthBottom.transform.localPosition.y);
            discSpawner.StartSpawn(discPrefabs);
        }

        /// <summary>
        /// Reached through Invoke by its string name, so renaming it silently breaks the end of the
        /// round. The chain first scales the instruction panel back to full size over 0.3 s. Then
        /// it runs the count-up tween.
        /// </summary>
        public void endGame()
        {
            hideInstructions();
            showFinalScore();

            SoundManager.sharedManager().fadeOutSecondryBackgroundMusic();
            AudioSource bonusFinish = SoundManager.sharedManager().playEffectFromClip(winBonusSound);

            var goTweenChain = new GoTweenChain();

            //Scalue back up instruction panel
            GoTween scaleGoTween = instructionScreen.transform.scaleTo(0.3f, Vector3.one);

            //Rock and roll Money!!!
            var goConfig = new GoTweenConfig()
                .setEaseType(GoEaseType.Linear)
                .floatProp("finalWinProp", totalBonusAmount);

            // floatProp drives the finalWinProp property by name, so the string in the config must
            // match the property. The count runs linearly from finalWin's current value to
            // totalBonusAmount over 1.5 s.
            winAmountTween = new GoTween(this, 1.5f, goConfig, tween =>{;});

            winAmountTween.setOnCompleteHandler(tween2 =>
            {
                isGameFinished = true;
                StartCoroutine(finishGame());
            });

            goTweenChain.append(scaleGoTween);
            goTweenChain.append(winAmountTween);
            goTweenChain.play();    
        }

        /// <summary>
        /// The setter rewrites the final score text on every tween step. For example, counting 0 to
        /// 1000 shows about 500 halfway through the 1.5 s.
        /// </summary>
        public float finalWinProp
        {
            get { return finalWin; }
            set { finalWin = value; finalScoreTextObject.text = Tools.getNumericFormatString(finalWin); }
        }

        /// <summary>
        /// Waits 3 s after the count-up so the final amount stays visible. It then requests the
        /// close and reports the total.
        /// </summary>
        IEnumerator finishGame()
        {
            yield return new WaitForSeconds(3);
            screen.Close(() => { });
            onBonusEnd((int)totalBonusAmount);
        }

        /// <summary>
        /// Every spawned disc has its three projectile events routed here and is recorded in
        /// currentDiscs.
        /// </summary>
        void itemGenerated(GameObject item)
        {
            IProjectile projectile = item.GetComponent<IProjectile>();
            projectile.onDestroyed += discDestroyed;
            projectile.onLeftScreen += discLeftScreen;
            projectile.onFlyBy += discFlyBy;

            currentDiscs.Add(item);
        }

        /// <summary>
        /// Each destroyed disc pays exactly one result entry. For example, with 16 entries the
        /// index+1 thresholds are 4 (16/4) and 8 (16/2). Indexes 0–2 add no speed-up, 3–6 call
        /// SpeedUp once, 7–14 twice, and the last index three times. SpeedUp is called again on
        /// every such disc.
        /// </summary>
        private void discDestroyed (GameObject disc) 
		{
            if (isGameFinished) return;
            // EntryValue is truncated to int before the division. Since totalBonusAmount is a
            // float, the result is still a fraction. An entry of 50 against a total of 1000 lowers
            // the bar by 0.05.
            winBarPartRatio = (int)_bonusMassegesResults[_currentMessageIndex].EntryValue / totalBonusAmount;
            powerBar.LowerBar (winBarPartRatio);

            GameObject lightningClone = Instantiate (lightningPrefab, new Vector3 (disc.transform.position.x, disc.transform.position.y, disc.transform.position.z), Quaternion.identity) as GameObject;

            if (_currentMessageIndex + 1 == _bonusMassegesResults.Count)
            {
                discSpawner.SpeedUp();
                discSpawner.SpeedUp();
                discSpawner.SpeedUp();
            } else if(_currentMessageIndex + 1 >= _bonusMassegesResults.Count/2)
            {
                discSpawner.SpeedUp();
                discSpawner.SpeedUp();
            } else if(_currentMessageIndex + 1 >= _bonusMassegesResults.Count/4)
            {
                discSpawner.SpeedUp();
            }

            //Disc explodes!
            AudioSource explodes = SoundManager.sharedManager ().playEffectFromClip (discExplodeSound);
            int discValue = (int)_bonusMassegesResults[_currentMessageIndex].EntryValue;

            score += discValue;
            // On the last entry the index is not advanced. The round is marked finished, spawning
            // stops, and endGame runs 2 s later.
            if (_currentMessageIndex + 1 == _bonusMassegesResults.Count) {
                isGameFinished = true;
                discSpawner.StopSpawn ();
                Invoke ("endGame", 2);
            }
            else {
                _currentMessageIndex++;
            }
		}

        /// <summary>
        /// A disc escaping only shakes the background and head for 1 s by up to 2 units in x and y.
        /// It pays nothing and does not advance the entry index.
        /// </summary>
        private void discLeftScreen(GameObject disc)
        {
            float animationTime = 1.0f;
            GoTween backgroundShakeTween = background.transform.shake(animationTime, new Vector3(2, 2, 0), GoShakeType.Position);
            GoTween headShakeTween = headObject.transform.shake(animationTime, new Vector3(2, 2, 0), GoShakeType.Position);
            backgroundShakeTween.play();
            headShakeTween.play();
        }

        private void discFlyBy(GameObject disc)
        {
            AudioSource discFlys = SoundManager.sharedManager().playEffectFromClip(discFlightSound);
        }
    }
}
