/*
 * Manages one clickable fortune cookie in a bonus. Start hides the prize text and ribbon and
 * routes tk2d button clicks to the onCookieTouch handler. CrackOpen shows the amount and ribbon
 * and locks the button, and Reset hides them again. ResetToVIP also swaps the artwork to a VIP
 * sprite through a shrink-and-grow tween chain, re-enabling the button only when that chain ends.
 * CookieData carries the amount and type that a reveal shows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia.Bonuses
{
    public class Cookie : MonoBehaviour
    {
        /// <summary>
        /// Replaced on each CrackOpen call with the callback passed in.
        /// </summary>
        public Action onAnimationEnd = null;
        
        public tk2dUIItem cookieButton;
        public tk2dTextMesh cookieText;
        public GameObject ribbonSprite;
        public GameObject cookieButtonImage;
        public SpriteRenderer spriteRenderer;
        public CookieData cookieData;
        public bool isLeft;

        /// <summary>
        /// OnCookieClick calls this with the cookie as sender and null event args, so a handler has
        /// to be assigned before the button can be clicked.
        /// </summary>
        private System.EventHandler onCookieTouchEventHandler;

        public System.EventHandler onCookieTouch
        {
            get { return onCookieTouchEventHandler; }
            set { onCookieTouchEventHandler = value; }
        }

        private System.EventHandler onCookieAnimationEndEventHandler;

        public System.EventHandler onCookieAnimationEnd
        {
            get { return onCookieAnimationEndEventHandler; }
            set { onCookieAnimationEndEventHandler = value; }
        }

        private List<Sprite> spritesList;

        public List<Sprite> sprites
        {
            get { return spritesList; }
            set { spritesList = value; }
        }

        /// <summary>
        /// Set to true by CrackOpen. Neither Reset nor ResetToVIP clears it.
        /// </summary>
        private bool wasRevealedFlag;

        public bool wasRevealed
        {
            get { return wasRevealedFlag; }
            protected set { wasRevealedFlag = value; }
        }

        void Start()
        {
            cookieText.gameObject.SetActive(false);
            // Subscribed in Start, so clicks are only forwarded once Unity has run Start on this
            // object.
            cookieButton.OnClick += OnCookieClick;

            tk2dSprite ribbonTextSprite = ribbonSprite.GetComponent<tk2dSprite>();
            ribbonTextSprite.GetComponent<Renderer>().enabled = false;
        }

        public void OnCookieClick()
        {
            onCookieTouch(this, null);
        }

        public void Disable()
        {
            cookieButton.enabled = false;
        }

        public void Enable()
        {
            cookieButton.enabled = true;
        }

        /// <summary>
        /// The button stays disabled while the artwork swaps, and Enable runs only from the
        /// scale-up tween's completion. The cookie cannot be touched mid-animation.
        /// </summary>
        public void ResetToVIP()
        {
            Reset();
            Disable();
            switchToVipCookie(() =>
            {
                Enable();
            });
        }

        public void Reset()
        {
            cookieButton.enabled = true;
            cookieText.gameObject.SetActive(false);

            tk2dSprite ribbonTextSprite = ribbonSprite.GetComponent<tk2dSprite>();
            ribbonTextSprite.GetComponent<Renderer>().enabled = false;
        }

        /// <summary>
        /// Runs two tweens in order on the button image. First it shrinks to zero over 1 s with
        /// BackIn, and the sprite is swapped in that tween's completion while the image is
        /// invisible. Then it grows back to the starting scale over 0.5 s with BackOut, and
        /// onCompletion runs after that.
        /// </summary>
        private void switchToVipCookie(Action onCompletion)
        {
            // Captured when the call begins, so the scale-up restores whatever scale the image had
            // at that moment.
            Vector3 originatlCookieScale = cookieButtonImage.transform.localScale;

            var scaleDownConfig = new GoTweenConfig()
                .setEaseType(GoEaseType.BackIn)
                .scale(new Vector3(0, 0, 0));
            
            var scaleDownCookieTween = new GoTween(cookieButtonImage.transform, 1f, scaleDownConfig, c =>
            {
                tk2dSprite cookieButtonSprite = cookieButtonImage.GetComponent<tk2dSprite>();
                // The left and right cookies use separate VIP sprite names, chosen by isLeft.
                if (isLeft)
                {
                    cookieButtonSprite.SetSprite("Cookie_VIP_L1");
                }
                else
                {
                    cookieButtonSprite.SetSprite("Cookie_VIP_R1");
                }
            });

            var scaleUpConfig = new GoTweenConfig()
                .setEaseType(GoEaseType.BackOut)
                .scale(originatlCookieScale);

            var scaleUpCookieTween = new GoTween(cookieButtonImage.transform, 0.5f,scaleUpConfig, c =>
            {
                if (onCompletion != null)
                {
                    onCompletion();
                }
            });

            var goTweenChain = new GoTweenChain();
            goTweenChain.append(scaleDownCookieTween);
            goTweenChain.append(scaleUpCookieTween);
            goTweenChain.play();
        }

        /// <summary>
        /// The cookieData parameter hides the field of the same name, and the field is not updated.
        /// Only the passed-in data decides the shown amount.
        /// </summary>
        public void CrackOpen(CookieData cookieData, Action onAnimationEnd)
        {
            this.onAnimationEnd = onAnimationEnd;
            wasRevealed = true;
            cookieText.gameObject.SetActive(true);
            cookieButton.enabled = false;
            
            string winningText = string.Empty;
            // A zero or negative amount leaves the text empty. For example, 250 shows "250" and 0
            // shows "".
            if (0 < cookieData.winAmount)
            {
                winningText = cookieData.winAmount.ToString();
            }

            WinSound soundToPlay = WinSound.NONE;
            if (cookieData.type == CookieType.VIP)
            {
                soundToPlay = WinSound.SPARK;
            }
            else if (cookieData.type != CookieType.END)
            {
                soundToPlay = WinSound.WIN;
            }

            tk2dSprite ribbonTextSprite = ribbonSprite.GetComponent<tk2dSprite>();
            ribbonTextSprite.GetComponent<Renderer>().enabled = true;

            cookieText.text = winningText;

            // Invoked synchronously at the end of the reveal with no null check, so callers must
            // pass a non-null callback.
            onAnimationEnd();
        }

        void Update()
        {
        }

        private enum WinSound
        {
            NONE,
            SPARK,
            WIN
        }
    }

    /// <summary>
    /// Holds a cookie's win amount and type. Both setters are private, so the pair cannot change
    /// after construction.
    /// </summary>
    public class CookieData
    {
        public CookieData(int winAmount, CookieType type)
        {
            this.type = type;
            this.winAmount = winAmount;
        }

        private CookieType typeField;

        public CookieType type
        {
            get { return typeField; }
            private set { typeField = value; }
        }

        private int winAmountField;

        public int winAmount
        {
            get { return winAmountField; }
            private set { winAmountField = value; }
        }
    }
}
