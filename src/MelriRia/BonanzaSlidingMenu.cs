/*
 * Opens and closes a pop-out menu from a toggle button using Go tweens. Toggle starts the open or
 * close animation and sets a busy flag that blocks further clicks. The content holder scales
 * between zero and one over 0.24 s, while the arrow sprite shrinks, turns 180 degrees and grows
 * back in two 0.12 s steps. When the holder tween ends, onOpen or onClose records the new state,
 * clears the busy flag and re-enables the arrow's own scale animation, which is switched off while
 * the tweens run.
 */
using UnityEngine;
using DeltaDNA;

namespace MelriRia
{
    public class BonanzaSlidingMenu : MonoBehaviour
    {
        /// <summary>
        /// isOpen changes only in the tween completion handlers, and animating stays true from
        /// Toggle until one of them runs.
        /// </summary>
        private bool isOpen = false;
        private bool animating = false;

        public tk2dSprite arrowSprite;

        public GameObject contentHolderObject;
        public tk2dUIItem toggleButton;
        void Start()
        {
            toggleButton.OnClick += this.Toggle;

            // Starting at zero scale and inactive matches isOpen being false, so the first Toggle
            // opens the menu.
            contentHolderObject.transform.localScale = Vector3.zero;
            contentHolderObject.SetActive(false);
        }


        void Update()
        {

        }


        public void Toggle()
        {
            // Clicks that arrive during an animation are dropped, not queued.
            if (animating)
            {
                return;
            }

            animating = true;
            if (!isOpen)
            {
                // Activated before the tween starts so the growing content is visible; closing
                // deactivates it only after it has shrunk.
                contentHolderObject.SetActive(true);
                animateOpen(this.onOpen);
            }
            else
            {
                animateClose(this.onClose);
            }
        }

        private void animateOpen(System.Action<AbstractGoTween> onFinish)
        {
            var flow = new GoTweenFlow();

            GoTween holderScale = contentHolderObject.transform.scaleTo(0.24f, Vector3.one);
            // Turned off so it does not change the arrow's scale while the tweens below are doing
            // so.
            arrowSprite.GetComponent<BonanzaTrailBottomMenuScaleAnimation>().enabled = false;


            GoTweenChain arrow = new GoTweenChain();

            GoTween arrowInnet = arrowSprite.transform.scaleTo(0.12f, Vector3.zero);

            // only need to set the rotation once because the delegate will happen after first arrowInned finishes. we can use this to rotate the arrow
            arrowInnet.setOnCompleteHandler(t =>
            {
                // Runs when the arrow reaches zero scale, so the flip is not seen; each toggle
                // turns it another 180 degrees, which points it the other way for open and closed.
                arrowSprite.transform.Rotate(new Vector3(0, 0, 180));
            });
            // The two 0.12 s arrow steps add up to the holder's 0.24 s, so both finish together.
            GoTween arrowOutward = arrowSprite.transform.scaleTo(0.12f, Vector3.one);
            GoTweenChain arrowAnimation = arrow.append(arrowInnet).append(arrowOutward);


            // Only the holder tween reports completion; the end of the arrow chain is not awaited.
            holderScale.setOnCompleteHandler(onFinish);
            Go.addTween(holderScale);
            arrow.play();
        }

        /// <summary>
        /// Mirrors animateOpen, except that the holder scales to zero instead of one.
        /// </summary>
        private void animateClose(System.Action<AbstractGoTween> onFinish)
        {
            var flow = new GoTweenFlow();

            GoTween holderScale = contentHolderObject.transform.scaleTo(0.24f, Vector3.zero);
            arrowSprite.GetComponent<BonanzaTrailBottomMenuScaleAnimation>().enabled = false;


            GoTweenChain arrow = new GoTweenChain();

            GoTween arrowInnet = arrowSprite.transform.scaleTo(0.12f, Vector3.zero);

            arrowInnet.setOnCompleteHandler(t =>
            {
                arrowSprite.transform.Rotate(new Vector3(0, 0, 180));
            });
            GoTween arrowOutward = arrowSprite.transform.scaleTo(0.12f, Vector3.one);
            GoTweenChain arrowAnimation = arrow.append(arrowInnet).append(arrowOutward);

            holderScale.setOnCompleteHandler(onFinish);
            Go.addTween(holderScale);
            arrow.play();
        }


        private void onOpen(AbstractGoTween tween)
        {
            animating = false;
            this.isOpen = true;
            arrowSprite.GetComponent<BonanzaTrailBottomMenuScaleAnimation>().enabled = true;

            Debug.Log("OPEN ANIMATION COMPLETE");
        }
        private void onClose(AbstractGoTween tween)
        {
            animating = false;
            this.isOpen = false;
            arrowSprite.GetComponent<BonanzaTrailBottomMenuScaleAnimation>().enabled = true;

            // Hidden only after the shrink finishes, so the closing animation stays visible.
            contentHolderObject.SetActive(false);

            Debug.Log("CLOSE ANIMATION COMPLETE");
        }
    }
}
