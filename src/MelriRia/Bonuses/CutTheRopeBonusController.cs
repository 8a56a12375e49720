/*
 * Runs a bonus round where the player swipes across a rope to drop a chest and win a preset score.
 * StartBonus stores the score and end callback and writes the score onto the win screen. Update
 * turns each press, drag and release into world points and tests the segment from the press point
 * to the current point against every chest's rope. The first rope hit stops input, the glow and
 * the bush loop, and opens that chest; the win screen then grows out of the chest, moves to its
 * resting spot, and the screen closes with endBonus, which hands the score to the callback.
 * setObjectsPositions runs on the screen's slide-in event and must run before the bush or win
 * animations use its positions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using MelriRia;
using MelriRia.Bonuses;
using Screen = MelriRia.Screen;

namespace MelriRia.Bonuses
{
    public class CutTheRopeBonusController : AbstractBonus
    {
        public SpriteRenderer m_instructions;
        public GameObject m_touchParticle;
        public GameObject m_cutTheRopeParticle;
        public GameObject rope;
        public GameObject m_winScreen;

        public AudioClip m_backgroundMusic;
        public AudioClip m_winSound;
        public AudioClip m_cutRopeSound;

        public float END_BONUS_DELAY = 3f;

        public GameObject m_bush;

        public CutTheRopeChestItem[] m_chests;

        /// <summary>
        /// Set by StartBonus and called once with the stored score in endBonus; skipped when null.
        /// </summary>
        private Action<int> m_iOnBonusEnd;
        private int m_scoreAmount;

        private Vector3 m_defaultWinScreenPosition;
        /// <summary>
        /// World point where the current press began; the drag and release tests always measure
        /// from here.
        /// </summary>
        private Vector3 m_screenCoordinate;
        /// <summary>
        /// World point of the latest drag or release, the other end of the swipe segment.
        /// </summary>
        private Vector3 m_screenEndCoordinate;

        /// <summary>
        /// The bush tweens from the start position to a point 1500 units along x, then snaps back;
        /// both are set in setObjectsPositions.
        /// </summary>
        private Vector3 m_bushInitialPosition, m_bushEndPosition;

        private Screen m_screen;
        private ITextComponent winningText;

        /// <summary>
        /// Set once a rope is cut; it blocks all further input in Update and ends the bush loop.
        /// </summary>
        private bool m_pauseAfterFirstClick;
        /// <summary>
        /// Chest whose rope was cut; null until a hit, and the win animation starts from its
        /// position.
        /// </summary>
        private CutTheRopeChestItem m_currentChest;

        private void Awake()
        {
            // Looked up while the win screen is still active, because the lookup skips inactive
            // objects by default; hiding the screen first would leave winningText null.
            winningText = (ITextComponent)m_winScreen.GetComponentInChildren(typeof(ITextComponent));
            m_winScreen.SetActive(false);
            m_cutTheRopeParticle.SetActive(true);
            m_screen = GetComponent<Screen>();
            // Positions are captured after the slide-in finishes rather than here, so they reflect
            // the screen's final placement.
            m_screen.onFinishSlideIn += setObjectsPositions;
        }

        private void Start()
        {
            SoundManager.sharedManager().crossInBackgroundMusic(m_backgroundMusic);
            m_touchParticle.SetActive(false);
            // The bush loop waits 3 to 6 s before its first move.
            StartCoroutine(bushAnimationCoroutine());
            changeRopeGlowAnimationStatus(true);
        }

        public override void StartBonus(int scoreAmount, Action<int> onBonusEnd)
        {
            this.m_scoreAmount = scoreAmount;
            this.m_iOnBonusEnd = onBonusEnd;

            // The score is written now, so it is ready when the win screen is shown.
            winningText.text = Tools.getNumericFormatString(scoreAmount);
        }

        private void setObjectsPositions()
        {
            //done here and not in start because in start the rope position isn't the same as when the playing index is more than 0
            m_defaultWinScreenPosition = transform.position - new Vector3(0, 0, 5f);
            // The end point is 1500 units right of the start; the bush coroutine tweens toward it
            // and then resets to the start.
            m_bushInitialPosition = m_bush.transform.position;
            m_bushEndPosition = m_bushInitialPosition + new Vector3(1500f, 0f);
        }

        private void Update()
        {
            // Input is ignored once a rope has been cut.
            if(m_pauseAfterFirstClick == false)
            {
                // && binds tighter than ||, so this fires on a touch that is beginning or on a
                // mouse press.
                if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0))
                {
                    if (Input.touchCount > 0)
                    {
                        m_screenCoordinate = Input.GetTouch(0).position;
                    }
                    else
                    {
                        m_screenCoordinate = Input.mousePosition;
                    }
                    m_touchParticle.SetActive(true);
                    // The particle is placed at the raw screen position here; the drag updates
                    // below place it at world points instead.
                    m_touchParticle.transform.position = m_screenCoordinate;
                    // Converted through the tk2d screen camera into world space, where
                    // IsRopeBetweenVectors compares it with rope and chest positions.
                    m_screenCoordinate = tk2dCamera.Instance.ScreenCamera.ScreenToWorldPoint(m_screenCoordinate);
                }
                // GetMouseButton is true on every frame the button is held, so with a mouse the
                // rope test runs on each held frame, not only on movement.
                if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetMouseButton(0))
                {
                    if (Input.touchCount > 0)
                    {
                        m_screenEndCoordinate = Input.GetTouch(0).position;
                    }
                    else
                    {
                        m_screenEndCoordinate = Input.mousePosition;
                    }
                    m_screenEndCoordinate = tk2dCamera.Instance.ScreenCamera.ScreenToWorldPoint(m_screenEndCoordinate);
                    m_touchParticle.transform.position = m_screenEndCoordinate;
                    // The segment always starts at the press point, so a long swipe that crosses a
                    // rope at any moment cuts it.
                    isRopeCut(m_screenCoordinate, m_screenEndCoordinate);
                }
                // Release runs one more test, so a quick touch swipe that produced no Moved frame
                // can still cut.
                if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetMouseButtonUp(0))
                {
                    if (Input.touchCount > 0)
                    {
                        m_screenEndCoordinate = Input.GetTouch(0).position;
                    }
                    else
                    {
                        m_screenEndCoordinate = Input.mousePosition;
                    }
                    m_screenEndCoordinate = tk2dCamera.Instance.ScreenCamera.ScreenToWorldPoint(m_screenEndCoordinate);
                    m_touchParticle.SetActive(false);
                    isRopeCut(m_screenCoordinate, m_screenEndCoordinate);
                }
            }
        }

        /// <summary>
        /// Finds the first chest whose rope lies between the two points and, on a hit, stops glow
        /// and input, fades the instructions, and opens that chest.
        /// </summary>
        private void isRopeCut(Vector3 start, Vector3 end)
        {
            // Chests are checked in array order, and only the first hit counts.
            foreach (CutTheRopeChestItem chest in m_chests)
            {
                if (chest.IsRopeBetweenVectors(start, end))
                {
                    m_currentChest = chest;
                    break;
                }
            }
            if (m_currentChest != null)
            {
                changeRopeGlowAnimationStatus(false);
                SoundManager.sharedManager().playEffect(m_cutRopeSound);
                // The instructions fade to transparent over 0.3 s.
                Go.addTween(m_instructions.Fade(0.3f, 0f));
                // The win animation starts only after the chest's open sequence finishes and calls
                // back.
                m_currentChest.OpenChestAnimation(() =>
                {
                    playWinAnimation();
                });

                m_touchParticle.SetActive(false);
                m_cutTheRopeParticle.SetActive(false);
                // Stops input handling and ends the bush loop after its current wait.
                m_pauseAfterFirstClick = true;
            }
        }

        private void playWinAnimation()
        {
            SoundManager.sharedManager().fadeOutSecondryBackgroundMusic();
            SoundManager.sharedManager().playEffect(m_winSound);
            m_winScreen.SetActive(true);

            GoTweenFlow animationFlow = new GoTweenFlow();
            // The win screen starts at zero size on the chest, so it appears to grow out of it.
            m_winScreen.transform.localScale = Vector3.zero;
            m_winScreen.transform.position = m_currentChest.ChestPosition;
            // Scaling from 0 to 1 and the move to the resting spot both start at time 0 and take 1
            // s. A 3 s scale to the same full size is inserted at 1 s, so the flow runs 4 s before
            // completing.
            GoTweenFlow scaleUpFlow = animationFlow.insert(0, m_winScreen.transform.scaleTo(1, Vector3.one));
            GoTweenFlow moveToPortraitFlow = animationFlow.insert(0, m_winScreen.transform.positionTo(1f, m_defaultWinScreenPosition));
            GoTweenFlow enlargeFlow = animationFlow.insert(1, m_winScreen.transform.scaleTo(3, Vector3.one));

            // On completion the spin sound crosses in and the screen closes, with endBonus passed
            // to Close.
            animationFlow.setOnCompleteHandler((t) =>
            {
                SoundManager.sharedManager().crossInSpinSound();
                m_screen.Close(endBonus);
            });
            animationFlow.play();
        }

        /// <summary>
        /// Waits 3 to 6 s, then repeatedly tweens the bush to its end point over 4 to 6 s and snaps
        /// it back on arrival. Each gap between starts is at least 7 s, longer than the longest 6 s
        /// tween, so runs never overlap.
        /// </summary>
        private IEnumerator bushAnimationCoroutine()
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(3f, 6f));
            // Checked only after each wait, so a tween that has already started still finishes
            // after a cut.
            while (m_pauseAfterFirstClick == false)
            {
                m_bush.transform.positionTo(UnityEngine.Random.Range(4f, 6f), m_bushEndPosition).setOnCompleteHandler((t) =>
                {
                    m_bush.transform.position = m_bushInitialPosition;
                });
                yield return new WaitForSeconds(UnityEngine.Random.Range(7f, 15f));
            }
        }

        private void changeRopeGlowAnimationStatus(bool glow)
        {
            foreach (CutTheRopeChestItem chest in m_chests)
            {
                if (glow)
                {
                    chest.StartRopeGlowAnimation();
                }
                else
                {
                    chest.StopRopeGlowAnimation();
                }
            }
        }

        /// <summary>
        /// Passes the score fixed in StartBonus to the callback; nothing happens if no callback was
        /// set.
        /// </summary>
        private void endBonus()
        {
            if (m_iOnBonusEnd != null)
            {
                m_iOnBonusEnd(m_scoreAmount);
            }
        }
    }
}
