/*
 * Plays a one-time split animation for a symbol that spans several cells. The symbols that make it
 * up are registered through addUnderlyingSymbol. On the AT_SYMBOL_BIRTH event, the large sprite
 * shrinks to zero while each underlying symbol's sprite is switched on at zero scale and grown
 * back to full size. Both overloads of getAnimationForEvent end in the same check, and after the
 * first birth event every later call returns null. When the tween flow finishes, it reports
 * through onAnimatedSymbolSplit so a listener can take over the separate pieces.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    [RequireComponent(typeof(tk2dSprite))]
    public class AnimatedHugeSymbol : MonoBehaviour, IAnimatedSymbol
    {
        /// <summary>
        /// Called with this instance when the shrink-and-grow flow completes. It may be left null,
        /// and then completion does nothing.
        /// </summary>
        public System.Action<IAnimatedSymbol> onAnimatedSymbolSplit
        {
            get
            {
                return _onAnimatedSymbolSplit;
            }
            set
            {
                _onAnimatedSymbolSplit = value;
            }
        }

        /// <summary>
        /// Returns the internal list itself, so anything a caller adds or removes changes which
        /// sprites the animation grows.
        /// </summary>
        public List<Symbol> underlyingSymbols
        {
            get
            {
                return _symbols;
            }
        }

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

        //---------------------------------------------------
        private bool _hasSplit = false;
        private List<Symbol> _symbols = new List<Symbol>();
        private tk2dSprite _mainSprite;
        /// <summary>
        /// Passed as the resource name to ResourceManager.LoadSound when the split starts, so
        /// setResourceRequestString should run before the animation.
        /// </summary>
        private string _resourceRequestString;
        private GameObject _animationGameObject;
        private System.Action<IAnimatedSymbol> _onAnimatedSymbolSplit;
        //---------------------------------------------------
        //---------------------------------------------------
        //---------------------------------------------------
        //---------------------------------------------------
        public void setResourceRequestString(string resourceString)
        {
            _resourceRequestString = resourceString;
        }
        //---------------------------------------------------
        public void addUnderlyingSymbol(Symbol symbol)
        {
            _symbols.Add(symbol);
        }
        //---------------------------------------------------
        private void Start()
        {
            // The shrink tween reads this cached sprite, so Start must have run before the split
            // coroutine is first advanced.
            _mainSprite = GetComponent<tk2dSprite>();
        }
        //---------------------------------------------------
        public IEnumerator getAnimationForEvent(SymbolAnimationEvents animationEvent,
                                                int reelNumber,
                                                bool soundsShouldPlay = true)
        {
            // The reel number is dropped, so a huge symbol animates the same way on every reel.
            return getAnimationForEvent(animationEvent, soundsShouldPlay);
        }

        public IEnumerator getAnimationForEvent(SymbolAnimationEvents animationEvent,
            bool soundsShouldPlay = true)
        {
            // Once split, the symbol has no more animations, and callers get null rather than an
            // empty coroutine.
            if(_hasSplit)
            {
                return null;
            }
            switch(animationEvent)
            {
                case SymbolAnimationEvents.AT_SYMBOL_BIRTH:
                    // The flag is set when the coroutine is created, not when it runs, so a second
                    // birth event returns null even if the first coroutine was never started.
                    _hasSplit = true;
                    return hugeSymbolAnimation();
            }
            return null;
        }
        //---------------------------------------------------
        private IEnumerator hugeSymbolAnimation()
        {
            // The sound is played as soon as the coroutine is first advanced, before any tween is
            // built.
            SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound(_resourceRequestString,
                                                                                            "AnimatedHugeSymbol (line 66)"));

            GoTweenFlow symbolShrinkFlow = new GoTweenFlow();
            // Shrinks the big sprite from its current scale to zero over the first 0.5 s, starting
            // at time 0 in the flow.
            symbolShrinkFlow.insert(0f, tweenSymbolScale(_mainSprite.gameObject,
                                                         0f,
                                                         0.5f,
                                                         GoEaseType.BackIn));

            foreach(Symbol symbol in _symbols)
            {
                // Each grow tween is inserted at 0.5 s, so it starts as the shrink ends, and the
                // whole flow lasts 1 s.
                symbolShrinkFlow.insert(0.5f, tweenSymbolScale(symbol.sprite.gameObject,
                                                               1f,
                                                               0.5f,
                                                               GoEaseType.BackOut));

                // Zero scale is set before activation so the piece does not show at full size
                // before its tween starts; z is zeroed too, and the tween restores it to 1.
                symbol.sprite.gameObject.transform.localScale = new Vector3(0, 0);
                symbol.sprite.gameObject.SetActive(true);
            }

            symbolShrinkFlow.play();
            // The completion handler is attached after play(); it still fires because completion
            // happens on a later frame.
            symbolShrinkFlow.setOnCompleteHandler(delegate(AbstractGoTween tween)
            {
                if(onAnimatedSymbolSplit != null)
                {
                    onAnimatedSymbolSplit(this);
                }
            });
            symbolShrinkFlow.autoRemoveOnComplete = true;

            // Waits for the 1 s flow length (0.5 s shrink plus 0.5 s grow), so a caller yielding
            // on this coroutine resumes about when the split finishes.
            yield return new WaitForSeconds(1f);
        }
        //---------------------------------------------------
        private GoTween tweenSymbolScale(GameObject gameObject, float scaleFactor, float tweenTime, GoEaseType easeType)
        {
            // Only x and y follow scaleFactor; z is always tweened to 1, whether the sprite is
            // shrinking or growing.
            GoTweenConfig tweenConfig = new GoTweenConfig()
                                        .addTweenProperty(new ScaleTweenProperty(new Vector3(scaleFactor, scaleFactor, 1)))
                                        .setEaseType(easeType);

            // The completion delegate is empty; completion is handled at the flow level instead.
            return new GoTween(gameObject.transform, tweenTime, tweenConfig, delegate(AbstractGoTween tween)
                {
                });
        }
    }
}
