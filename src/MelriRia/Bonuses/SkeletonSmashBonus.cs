/*
 * Runs the skeleton-smashing bonus round. StartBonus turns the awarded amount into a queue of
 * prize indices, the Go button starts spawning, and clicks on holes send the hammer. Each crushed
 * skeleton pays out the next queued prize, adding 25, 50 or 75 to the score and refilling its
 * hole, until the final marker prize ends the round. endGame then counts finalWinProp up to the
 * awarded amount, and three seconds later the screen closes and onBonusEnd receives that amount.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace MelriRia.Bonuses
{
    public class SkeletonSmashBonus : AbstractBonus
    {
        /// <summary>
        /// Through their order in possibleWins, prize indices 0, 1 and 2 stand for 25, 50 and 75.
        /// </summary>
        private const int WIN_LVL_1 = 25;
        private const int WIN_LVL_2 = 50;
        private const int WIN_LVL_3 = 75;

        public System.Action<int> onBonusEnd;
        public List<HoleController> holes;
        /// <summary>
        /// Prize indices in payout order. Entries 0 to 2 index both winItemPrefabs and
        /// possibleWins; the final 3 indexes only winItemPrefabs and marks the end of the round.
        /// </summary>
        private List<int> winItemsToSpawn;
        public List<GameObject> winItemPrefabs;
        private List<int> possibleWins;

        public GameObject background;
        public SkeletonSpawner skeletonSpawner;
        private List<GameObject> generatedItems;
        private float winMapScale;
        public int maxSkeletonsToHit;

        public HammerController hammer;
         
        public GameObject instructionScreen;
        public GameObject instructions;
        public ClickButton goButton;
        public GameObject darkenLayer;
        private int score;
        public TextMeshPro scoreTextObject;
        private float winAmount;

        private float _finalWinProp = 0f;
        /// <summary>
        /// endGame tweens this by name, and each set refreshes the final score text, so the
        /// count-up shows on screen.
        /// </summary>
        public float finalWinProp {
            get {
                return _finalWinProp;
            }
            set {
                _finalWinProp = value;
                finalScoreTextObject.text = Tools.getNumericFormatString(_finalWinProp);
            }
        }
        

        public GameObject finalScore;
        public TextMeshPro finalScoreTextObject;
        public GameObject finalScoreAmount;

        public Camera bonusCamera;

        public AudioClip backGroundMusic;
        public AudioClip winBonusSound;
        public AudioClip snakeSound;
        private Screen screen;
        private bool die = false;
        private bool bonusFinished = false;
        private GoTween scoreTween;
        private int itemGeneratedIndex = 0;
        private void Awake()
        {
            possibleWins = new List<int>();
            possibleWins.Add(WIN_LVL_1);
            possibleWins.Add(WIN_LVL_2);
            possibleWins.Add(WIN_LVL_3);
            goButton.clicked += startGame;

            skeletonSpawner.itemGenerated += itemGenerated;
            hammer.hammerFinishSlam += onHammerSlammed;

            generatedItems = new List<GameObject>();
        }

        void Start()
        {
            screen = GetComponent<Screen>();
            showInstructions();
            SoundManager.sharedManager().crossInBackgroundMusic(backGroundMusic);
        }

        private void Update()
        {
            scoreTextObject.text = score.ToString();

            // A left-click press casts a ray through bonusCamera. If the first collider hit
            // carries an IClickableButton, it is clicked; anything else is ignored.
            if (Input.GetMouseButtonDown(0)) {
                float ratioX = 1136f / UnityEngine.Screen.currentResolution.width;
                float ratioY = 768f / UnityEngine.Screen.currentResolution.height;
                Vector2 mousePos2D = new Vector2(Input.mousePosition.x,
                                                 Input.mousePosition.y);
                Vector3 worldPos = Camera.main.ScreenToWorldPoint(mousePos2D);

                Ray ray = bonusCamera.ScreenPointToRay(new Vector2(worldPos.x, worldPos.y));
                RaycastHit hit;
                                if(Physics.Raycast(ray, out hit))
                {

                    if(hit.collider != null)
                    {
                        if(hit.collider.gameObject != null)
                        {
                            IClickableButton clickable = hit.collider.gameObject.GetComponent<IClickableButton>();
                            if (clickable != null)
                            {
                                clickable.Clicked();
                            }

                        }

                    }
                }              

            }


        }

        public override void StartBonus(int scoreAmount, System.Action<int> onBonusEnd) {
            // winAmount keeps the full amount for the final count-up and onBonusEnd, while
            // generateItems works down its own int copy.
            this.winAmount = scoreAmount;
            this.onBonusEnd = onBonusEnd;

            generateItems(scoreAmount);

        }

        private void generateItems(int score)
        {
            winItemsToSpawn = new List<int>();

            // Draws random prizes until the amount is used up. An overshooting draw is downgraded:
            // 75 becomes 50, and a 50 that still overshoots becomes 25. With 100, drawing 75
            // leaves 25; a following 50 would leave -25, so it becomes 25, giving [2, 0]. A
            // remainder that is not a multiple of 25 ends with one extra 25: 30 yields two 25s,
            // overshooting by 20.
            while(score > 0)
            {
                int randomItemIndex = Random.Range(0, possibleWins.Count);

                switch (possibleWins[randomItemIndex])
                {
                    case WIN_LVL_1:
                        winItemsToSpawn.Add(0);

                        score -= WIN_LVL_1;
                        break;
                    case WIN_LVL_2:
                        winItemsToSpawn.Add(1);

                        score -= WIN_LVL_2;
                        break;
                    default:
                        winItemsToSpawn.Add(2);

                        score -= WIN_LVL_3;
                        break;
                }

                if(score < 0)
                {
                    winItemsToSpawn.RemoveAt(winItemsToSpawn.Count - 1);
                    bool foundSpecialCase = false;

                    int pickedWin = possibleWins[randomItemIndex];

                    if (pickedWin == WIN_LVL_3)
                    {
                        pickedWin = WIN_LVL_2;

                        score += WIN_LVL_3;

                        winItemsToSpawn.Add(1);
                        score -= WIN_LVL_2;
                        foundSpecialCase = true;

                    }
                    if(score < 0 && pickedWin == WIN_LVL_2)
                    {
                        score += WIN_LVL_2;
                        if (foundSpecialCase)
                        {
                            winItemsToSpawn.RemoveAt(winItemsToSpawn.Count - 1);
                        }
                        winItemsToSpawn.Add(0);
                        score -= WIN_LVL_1;
                    }
                }

            }

            // The marker goes last, and paying it out ends the round. With an amount of 0 or less
            // it is the only entry, so the first crushed skeleton finishes the bonus.
            winItemsToSpawn.Add(3);
        }

        private void showInstructions() {
            darkenLayer.SetActive(true);
        }

        private void hideInstructions() {
            instructions.SetActive(false);
            goButton.gameObject.SetActive(false);
        }

        private void showFinalScore() {
            darkenLayer.SetActive(true);
            finalScore.SetActive(true);
            instructionScreen.SetActive(true); 
        }

        private void startGame() {
            // The instruction panel shrinks first. Holes are wired to the hammer, and spawning
            // starts, only after the panel has vanished.
            var hideTween = instructionScreen.transform.scaleTo(0.3f, Vector3.zero);

            hideTween.setOnCompleteHandler((tween)=>
            {
                instructionScreen.SetActive(false);
                darkenLayer.SetActive(false);

                foreach(var hole in holes)
                {
                    hole.clicked += slamHammer;
                }

                hammer.resetHammerPosition();
                skeletonSpawner.StartSpawn(null);
            });
        }

        public void endGame() {
            hideInstructions();
            showFinalScore();
            SoundManager.sharedManager().fadeOutSecondryBackgroundMusic();
            SoundManager.sharedManager().playEffectFromClip(winBonusSound);
            // The panel grow (0.3 s) and the 1.5 s linear count-up are appended to one chain in
            // that order. finishGame starts only when the count-up completes.
            var chain = new GoTweenChain();

            var t = instructionScreen.transform.scaleTo(0.3f, Vector3.one);
            var config = new GoTweenConfig();
            config.setEaseType(GoEaseType.Linear);
            // finalWinProp is tweened to winAmount through its setter, so the text ends on the
            // awarded amount rather than on score.
            config.addTweenProperty(new FloatTweenProperty("finalWinProp", winAmount, false));
            scoreTween = new GoTween(this, 1.5f, config,
            (tween3) => {

            });
            scoreTween.setOnCompleteHandler(
            (tween2) =>{
                die = true;
                StartCoroutine(finishGame());
            });

            GoTweenChain chain1 = chain.append(t);
            GoTweenChain chain2 = chain.append(scoreTween);

            chain.play();
        }

        IEnumerator finishGame() {
            // Leaves the final score visible for three seconds before closing. StartBonus must
            // already have set onBonusEnd.
            yield return new WaitForSeconds(3f);
            
            screen.Close(()=> { });
            onBonusEnd((int)winAmount);
        }

        void itemGenerated(GameObject item)
        {
            SkeletonController sk = item.GetComponent<SkeletonController>();
            // Every skeleton hears every slam; crush itself ignores slams aimed at other holes.
            sk.destroyed += skeletonDestroyed;
            hammer.hammerStartSlam += sk.crush;
            generatedItems.Add(item);
        }

        private void slamHammer(GameObject hole)
        {
            // After the final prize, hole clicks no longer move the hammer.
            if (!bonusFinished)
            {
                var holeController = hole.GetComponent<HoleController>();
                
                hammer.SlamTarget(holeController.holeIndex);
            }
        }

        void onHammerSlammed()
        {
            var shake = transform.shake(0.5f,new Vector3(2,2,0), GoShakeType.Position, 1, false);
        }

        void skeletonDestroyed(int holeindex,GameObject skeleton)
        {
            var skeletonController = skeleton.GetComponent<SkeletonController>();
            
            // The prize appears at the crushed skeleton's y, lowered by the sprite's current
            // half-height.
            var heightDif = skeleton.transform.localPosition.y - skeleton.GetComponent<SpriteRenderer>().bounds.extents.y;
            
            var spawnPos = new Vector3(skeleton.transform.localPosition.x,heightDif,skeleton.transform.localPosition.z);

            // The prize comes from the queue position, so prizes are paid in queue order whichever
            // hole was hit.
            var prizeClone = Instantiate(winItemPrefabs[winItemsToSpawn[itemGeneratedIndex]]);
            prizeClone.transform.localScale = Vector3.zero;
            prizeClone.transform.parent = skeleton.transform.parent;
            prizeClone.transform.localPosition = spawnPos;

            GoTween moveTween = prizeClone.transform.localPositionTo(2f, instructionScreen.gameObject.transform.localPosition);
            moveTween.easeType = GoEaseType.QuartInOut;
            
            var scaleTween = prizeClone.transform.scaleTo(2f, new Vector3(1.5f, 1.5f, 1f));

            // Final marker: stop the surviving skeletons, send the hammer away, and call endGame
            // two seconds after the prize has finished growing.
            if((itemGeneratedIndex + 1) == winItemsToSpawn.Count)
            {
                bonusFinished = true;
                for (int i = 0; i < generatedItems.Count; i++) {
                    if (generatedItems[i] != null)
                        generatedItems[i].gameObject.GetComponent<SkeletonController>().Stop();
                }
                hammer.LeaveScreen();
                scaleTween.setOnCompleteHandler((tween) =>
                {
                    AudioSource winSource = SoundManager.sharedManager().playEffectFromClip(snakeSound);
                    Destroy(prizeClone,2f);
                    Invoke("endGame", 2f);
                });
            }
            else
            {
                // Here the entry is 0 to 2 and is read through possibleWins; for example, entry 1
                // adds 50.
                int scoreValue = possibleWins[winItemsToSpawn[itemGeneratedIndex]];
                GameObject floatingScore = Instantiate(scoreTextObject.gameObject);
                floatingScore.transform.SetParent(prizeClone.transform.parent);
                floatingScore.transform.localPosition = prizeClone.transform.localPosition;
                floatingScore.GetComponent<TextMeshPro>().text = "+" + scoreValue.ToString();
                var floatTween = floatingScore.transform.localPositionTo(2f, new Vector3(floatingScore.transform.localPosition.x,
                    floatingScore.transform.localPosition.y + 200f,
                    floatingScore.transform.localPosition.z - 10f));

                floatTween.setOnCompleteHandler((tween)=> 
                {
                    Destroy(floatingScore);
                });
                moveTween.setOnCompleteHandler((tween2) =>
                {
                    // Second leg: after reaching the instruction panel's position, the prize flies
                    // to the score text while shrinking to nothing. Only then is its value added
                    // to score.
                    GoTween tween = prizeClone.transform.localPositionTo(2f, scoreTextObject.gameObject.transform.localPosition);
                    tween.easeType = GoEaseType.QuartInOut;

                    var scaleTween1 = prizeClone.transform.scaleTo(2f, Vector3.zero);

                    tween.setOnCompleteHandler((tween3) =>
                    {
                        score += scoreValue;
                        Go.killAllTweensWithTarget(prizeClone.gameObject.transform);
                        Destroy(prizeClone);
                        if (!bonusFinished)
                        {
                            // Refills the crushed skeleton's hole, using its stored index and rest
                            // position.
                            skeletonSpawner.SpawnItem(skeletonController.holeIndex, skeletonController.originalPosition);
                        }
                    });
                });
                
                // The index advances at once, not when the prize lands, so another crush during
                // the flight takes the next prize.
                itemGeneratedIndex++;
            }
            
        }
    }
}
