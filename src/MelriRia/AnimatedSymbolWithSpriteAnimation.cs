/*
 * Replaces a symbol's static sprite with a prefab sprite animation when its winning line is drawn.
 * The prefab is loaded lazily on the first getAnimationForEvent call and is named after the first
 * underlying symbol's current graphics-node sprite plus "-animation". It is parented to this
 * object, whose own MeshRenderer is hidden at that point. Only ON_WINNING_LINE_DRAWING gives a
 * coroutine, which hides the underlying sprites, plays the clip once and plays a sound only for
 * reel 0. addUnderlyingSymbol must be called before the first event because the prefab name comes
 * from the first symbol.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class AnimatedSymbolWithSpriteAnimation : MonoBehaviour, IAnimatedSymbol
    {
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
        //---------------------------------------------------
        private List<Symbol> _symbols = new List<Symbol>();
        /// <summary>
        /// Passed as the second argument to ResourceManager.LoadPrefab when the animation prefab is
        /// loaded.
        /// </summary>
        private string _resourceRequestString;
        /// <summary>
        /// The instantiated copy of the prefab. It stays null when loading fails, and then every
        /// event returns null.
        /// </summary>
        private GameObject _spriteAnimationObject;
        /// <summary>
        /// Set on the first load attempt, whether it succeeded or not, so loading runs at most
        /// once.
        /// </summary>
        private bool _isInstantiated;
        private GameObject _animationGameObject;
        private System.Action<IAnimatedSymbol> _onAnimatedSymbolSplit;
        //---------------------------------------------------
        //---------------------------------------------------
        //---------------------------------------------------
        // Use this for initialization
        void Start()
        {

        }

        /// <summary>
        /// Has no parameters, so the one-argument Instantiate call inside resolves to
        /// UnityEngine.Object.Instantiate, not to this method.
        /// </summary>
        private void Instantiate()
        {
            if (_isInstantiated)
            {
                return;
            }

            MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
            if (null != meshRenderer)
            {
                // The static mesh is hidden before the prefab is even looked up, so it stays
                // hidden even if no animation prefab exists.
                meshRenderer.enabled = false;
            }

            // Marked before loading, so a missing prefab is not looked up again on later events.
            _isInstantiated = true;

            // Throws if no symbol was added. For example, a graphics sprite named "seven" loads
            // the prefab "seven-animation".
            string graphicsNodeSpriteName = _symbols[0].GetGraphicsNodeSpriteName();
            string spriteAnimationPrefabResourceLocation = graphicsNodeSpriteName + "-animation";
            GameObject animationObject =
            ResourceManager.sharedManager.LoadPrefab(spriteAnimationPrefabResourceLocation,
                                                     _resourceRequestString);

            if (null != animationObject)
            {
                // The copy is made from the loaded prefab, so the prefab asset itself is left
                // untouched.
                _spriteAnimationObject = (GameObject)Instantiate(animationObject);
                _spriteAnimationObject.transform.parent = gameObject.transform;
                // The copy keeps the symbol's x and y and is given a small z offset so it does not
                // share a depth with the symbol.
                _spriteAnimationObject.transform.localPosition = new Vector3(0, 0, -0.1f);

                tk2dSpriteAnimator animator = _spriteAnimationObject.GetComponent<tk2dSpriteAnimator>();
                // Auto-play is turned off so the clip starts only when the winning-line coroutine
                // calls Play.
                animator.playAutomatically = false;
            }
        }

        // Update is called once per frame
        void Update()
        {

        }

        //---------------------
        public void addUnderlyingSymbol(Symbol symbol)
        {
            _symbols.Add(symbol);
        }

        public void setResourceRequestString(string resourceString)
        {
            _resourceRequestString = resourceString;
        }

        //---------------------
        public IEnumerator getAnimationForEvent(SymbolAnimationEvents animationEvent, bool soundShouldPlay = true)
        {
            // Uses reel 0, which counts as the first reel, so this overload can still play the
            // sound.
            return getAnimationForEvent(animationEvent, 0, soundShouldPlay);
        }

        public IEnumerator getAnimationForEvent(SymbolAnimationEvents animationEvent,
                                                int reelNumber,
                                                bool soundShouldPlay = true)
        {
            // Loads the prefab on the first request; later calls return at once.
            Instantiate();
            if (null == _spriteAnimationObject)
            {
                return null;
            }

            IEnumerator coroutine = null;

            switch (animationEvent)
            {
                // This is the only event that animates; every other event returns null.
                case SymbolAnimationEvents.ON_WINNING_LINE_DRAWING:
                    coroutine = spriteAnimationCoroutine(reelNumber, soundShouldPlay);
                    break;
            }

            return coroutine;
        }

        //---------------------
        //---------------------
        private IEnumerator spriteAnimationCoroutine(int reelNumber, bool soundShouldPlay)
        {
            // The static sprites are switched off so only the animation shows; Symbol.Reset turns
            // them back on.
            foreach (Symbol symbol in _symbols)
            {
                symbol.sprite.gameObject.SetActive(false);
            }

            tk2dSpriteAnimator animator = _spriteAnimationObject.GetComponent<tk2dSpriteAnimator>();
            // Plays the animator's default clip.
            animator.Play();
            if (0 == reelNumber)
            {
                // only the first reel should play sounds.
                SoundHolder animationSoundHolder = _spriteAnimationObject.GetComponent<SoundHolder>();

                if (null != animationSoundHolder)
                {
                    if (null != animationSoundHolder.sound && soundShouldPlay)
                    {
                        bool soundProduced =
                                SoundManager.sharedManager().
                                    playEffectAndBlockForInterval(animationSoundHolder.sound,
                                                                  "AnimatedSymbol(line 255)",
                                                                  0.5f);
                    }
                }
            }

            // Set after Play, so it applies to the clip that just started and makes it stop after
            // one pass.
            animator.CurrentClip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Once;
            // Finishes at once; the clip keeps playing on the animator.
            yield break;
        }
    }
}
