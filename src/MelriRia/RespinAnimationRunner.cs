using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class RespinAnimationRunner : MonoBehaviour
    {
        //Stores the ReelSystem object for respin feature in order to get the reels for animation only
        private ReelSystem reelSys = null;

        public void setReelSystemForAnimation(ReelSystem reelSystem)
        {
            reelSys = reelSystem;
        }

        //Animation function for scaling up the title and fade up its transparenty to make it visible 
        public IEnumerator runEndOfFirstSpinAnimation()
        {
            var titleSprite = this.GetComponentInChildren<tk2dSprite>();
            // Starts fully transparent so the fade below brings it up from invisible.
            titleSprite.color = new Color(1, 1, 1, 0);
            // Places the title over the first reel, so setReelSystemForAnimation must run first or
            // reelSys is null here.
            this.transform.position = reelSys.reelsList[0].gameObject.transform.position;
            var inFadeTween = this.transform.scaleTo(0.3f, new Vector3(1.2f, 1.2f, 1.2f));
            var secondTween = titleSprite.Fade(0.3f, 1);
            var thirdTween = this.transform.scaleTo(0.075f, new Vector3(1f, 1f, 1f));
            var tween = new GoTweenFlow();
            var setPosition = tween.insert(0f, inFadeTween);
            var setFade = tween.insert(0f, secondTween);
            // Inserted at 0.3s, after the 0.3s grow to 1.2, so the title settles back to 1.0 over
            // 0.075s, ending at 0.375s.
            var thirdPosition = tween.insert(0.3f, thirdTween);
            tween.play();
            // Holds the caller for 1s, longer than the 0.375s flow, so the title is still showing
            // when the coroutine ends.
            yield return new WaitForSeconds(1f);
        }

        //Animation function for scaling down the title and fade out its transparenty
        public IEnumerator runEndOfExperience()
        {
            var titleSprite = this.GetComponentInChildren<tk2dSprite>();     
            var fadeOutTween = titleSprite.Fade(0.3f, 0);
            // Shrinks to 0.5 on x and y while keeping z at 1, running alongside the 0.3s fade out.
            var outFadeTween = this.transform.scaleTo(0.3f, new Vector3(0.5f, 0.5f, 1f));
            var tween = new GoTweenFlow();
            var setPosition = tween.insert(0f, outFadeTween);
            var setFade = tween.insert(0f, fadeOutTween);
            tween.play();
            yield return new WaitForSeconds(1f);
        }
    }
}
