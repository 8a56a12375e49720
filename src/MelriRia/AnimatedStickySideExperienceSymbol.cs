/*
 * Starts a sticky symbol's sprite animation with an optional sound. It fits the IAnimatedSymbol
 * contract but keeps no underlying symbols and never reports a split.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace MelriRia
{
    public class AnimatedStickySideExperienceSymbol : MonoBehaviour, IAnimatedSymbol
    {
        public AudioClip symbolSound;

        public GameObject AnimationGameObject
        {
            get
            {
                return _animationGameObject;
            }
            set
            {
                _animationGameObject = value;
            }
        }

        private GameObject _animationGameObject;

        public void addUnderlyingSymbol(Symbol symbol)
        {

        } 

        public void setResourceRequestString(string resourceString)
        {

        }

        /// <summary>
        /// This overload yields nothing, so only callers that pass a reel index get the sticky
        /// animation.
        /// </summary>
        public IEnumerator getAnimationForEvent(SymbolAnimationEvents animationEvent, bool soundShouldPlay = true)
        {
            yield break;
        }

        public IEnumerator getAnimationForEvent(SymbolAnimationEvents animationEvent, int reelIndex, bool soundShouldPlay = true)
        {
            // The reel index is ignored; only the sound flag affects the result.
            return runStickyAnimation(soundShouldPlay);
        }

        public List<Symbol> underlyingSymbols
        {
            get
            {
                // Always null, so code walking underlyingSymbols has to handle a null list for
                // this type.
                return null;
            }            
        }

        public System.Action<IAnimatedSymbol> onAnimatedSymbolSplit
        {
            get
            {
                return null;
            }
            // The assignment is discarded, so split listeners set here are never called.
            set
            {

            }
        }

        //---------------------

        //---------------------
        private IEnumerator runStickyAnimation(bool soundShouldPlay)
        {
            // Needs a tk2dSpriteAnimator on the same object and plays its default clip.
            GetComponent<tk2dSpriteAnimator>().Play();
            if(soundShouldPlay)
            {
                // The sound depends on soundShouldPlay, while the animation above starts either
                // way.
                bool soundPlayed = SoundManager.sharedManager().playEffectAndBlockForInterval(symbolSound, "AnimatedWildSymbol (line 79)", 0.5f);
            }

            // Ends at once; the animator keeps running on its own after the coroutine finishes.
            yield break;
        }
    }
}
