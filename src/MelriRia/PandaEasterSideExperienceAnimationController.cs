/*
 * Runs a side bar of four symbols and turns winning reel symbols into wilds. While the reels spin,
 * the bar keeps moving its highlight to a random symbol other than the lit one. OnSpinStart starts
 * a looping coroutine, and each pass of that loop moves the highlight. OnSpinEnd clears the loop
 * flag, waits for the current pass to finish, forces a final pass onto the symbol matching the
 * win, and then animates the conversion. Setup must supply the machine settings before any
 * conversion, because the wild sprite names and height configuration are read from them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MelriRia;

namespace MelriRia
{
    public class PandaEasterSideExperienceAnimationController : MonoBehaviour, ISymbolsToWildSideExperienceAnimationController
    {
        // Global fields
        MachineSettings m_MachineSettings;

        /// <summary>
        /// The same prefab serves as the smoke effect spawned over each symbol being converted.
        /// </summary>
        [SerializeField]
        private GameObject m_GlareSpritePrefab;
        [SerializeField]
        private AudioClip m_WildTransitionSound;

        //Symbol Sprites
        [SerializeField]
        private PandaEasterSideReelSymbol m_SideBarSymbolA;
        [SerializeField]
        private PandaEasterSideReelSymbol m_SideBarSymbolK;
        [SerializeField]
        private PandaEasterSideReelSymbol m_SideBarSymbolQ;
        [SerializeField]
        private PandaEasterSideReelSymbol m_SideBarSymbolJ;

        /// <summary>
        /// Awake fills exactly this many pool slots, and the modulo arithmetic in
        /// generateNextSideReelIndex depends on this count.
        /// </summary>
        static readonly int TOTAL_SIDE_REEL_SYMBOLS = 4;

        private PandaEasterSideReelSymbol[] m_SideBarSymbolPool;
        /// <summary>
        /// Pool index of the currently highlighted symbol; it starts at 0.
        /// </summary>
        private int m_SideBarSymbolActive;

        /// <summary>
        /// Duration in seconds of every highlight tween.
        /// </summary>
        float m_SideBarTweenTime = 0.1f;

        /// <summary>
        /// Multiplies the duration of every conversion and smoke tween, so 0.5 halves them (0.5 *
        /// 0.5 = 0.25 s for each scale tween).
        /// </summary>
        float m_SpinSpeedSoundPitch = 1.0f;

        /// <summary>
        /// Loop flag for wildReelAnimation; OnSpinEnd clears it to end the loop after the current
        /// pass.
        /// </summary>
        private bool m_SideBarAnimationIsRunning = false;

        /// <summary>
        /// When set, the next pass highlights the given target instead of a random symbol, and the
        /// pass resets the flag.
        /// </summary>
        private bool m_SideBarIsRunning = false;
        /// <summary>
        /// Stays true from the first pass until the loop exits; OnSpinEnd polls it.
        /// </summary>
        private bool m_SideBarIterationPeriod = false;

        //Mono Methods

        void Awake()
        {

            // init fields
            m_SideBarSymbolPool = new PandaEasterSideReelSymbol[TOTAL_SIDE_REEL_SYMBOLS];

            // This order fixes the slots that symbolToSideBarIndex returns.
            m_SideBarSymbolPool[0] = m_SideBarSymbolA;
            m_SideBarSymbolPool[1] = m_SideBarSymbolK;
            m_SideBarSymbolPool[2] = m_SideBarSymbolQ;
            m_SideBarSymbolPool[3] = m_SideBarSymbolJ;

        }

        /// <summary>
        /// Maps the win's shared symbol tag to a pool slot: three tags map to slots 0 to 2, and any
        /// other tag (null included) falls through to slot 3.
        /// </summary>
        private int symbolToSideBarIndex(string symbol)
        {
            switch (symbol)
            {
                case "CRD_14Icon":
                    return 0;
                case "CRD_13Icon":
                    return 1;
                case "CRD_12Icon":
                    return 2;
                default:
                    break;
            }

            return 3;
        }

        IEnumerator wildReelAnimation()
        {
            // Guard so that a second start while the loop is running returns at once instead of
            // running two loops on the same symbols.
            if (!m_SideBarAnimationIsRunning)
            {
                m_SideBarAnimationIsRunning = true;
                // Each pass is awaited in full, so the flag is only checked between passes, and
                // clearing it in mid-pass lets that pass finish.
                while (m_SideBarAnimationIsRunning)
                {
                    m_SideBarIterationPeriod = true;
                    yield return StartCoroutine(sideReelIterationAnimation());
                }
                m_SideBarIterationPeriod = false;
            }
            yield return null;
        }

        IEnumerator wildReelAnimationStop(int target_reel_index)
        {
            m_SideBarIsRunning = true;
            // When the target is already lit, no pass runs, since one would tween the same symbol
            // to shown and hidden at once.
            if (m_SideBarSymbolActive != target_reel_index)
            {
                yield return StartCoroutine(sideReelIterationAnimation(target_reel_index));
            }
            yield return null;
        }

        /// <summary>
        /// Works in two phases of m_SideBarTweenTime each. Phase one lights the target (white tint,
        /// opaque glare) while dimming the active symbol (gray tint, transparent glare), then makes
        /// the target active. Phase two picks another random index and tweens it to dim while
        /// re-lighting the new active symbol.
        /// </summary>
        IEnumerator sideReelIterationAnimation(int target_reel_index = 0)
        {
            //create various tween configurations
            GoTweenConfig targetPoolShowConfig = new GoTweenConfig()
                .addTweenProperty(new ColorTweenProperty("Tint", Color.white));
            GoTweenConfig targetPoolHideConfig = new GoTweenConfig()
                .addTweenProperty(new ColorTweenProperty("Tint", Color.gray));
            GoTweenConfig nextGlareHideConfig = new GoTweenConfig()
                .addTweenProperty(new ColorTweenProperty("color", new Color(1.0f, 1.0f, 1.0f, 0.0f)));
            GoTweenConfig nextGlareShowConfig = new GoTweenConfig()
                .addTweenProperty(new ColorTweenProperty("color", Color.white));

            targetPoolShowConfig.easeType = GoEaseType.SineInOut;
            targetPoolHideConfig.easeType = GoEaseType.SineInOut;
            nextGlareHideConfig.easeType = GoEaseType.SineInOut;
            nextGlareShowConfig.easeType = GoEaseType.SineInOut;

            //start the tween/animation
            GoTweenFlow tweenFlow = new GoTweenFlow();

            //grab targget symbol index for animation
            int target_pool_index;
            // Only the stop path sets this flag, so only the final pass uses the passed index;
            // every looping pass picks at random.
            if (m_SideBarIsRunning)
            {
                target_pool_index = target_reel_index;
                m_SideBarIsRunning = false;
            }
            else
            {
                target_pool_index = generateNextSideReelIndex();
            }

            //tween colour of next symbol sprite
            tweenFlow.insert(0.0f, new GoTween(m_SideBarSymbolPool[target_pool_index], m_SideBarTweenTime, targetPoolShowConfig, (AbstractGoTween tween) =>
            {

            }));
            // The target is never the active symbol here, so the show and hide tweens touch
            // different symbols.
            tweenFlow.insert(0.0f, new GoTween(m_SideBarSymbolPool[m_SideBarSymbolActive], m_SideBarTweenTime, targetPoolHideConfig, (AbstractGoTween tween) =>
            {

            }));

            //tween glare sprite of next side reel target
            tweenFlow.insert(0.0f, new GoTween(m_SideBarSymbolPool[target_pool_index].glareSprite, m_SideBarTweenTime, nextGlareShowConfig, (AbstractGoTween tween) =>
            {

            }));
            tweenFlow.insert(0.0f, new GoTween(m_SideBarSymbolPool[m_SideBarSymbolActive].glareSprite, m_SideBarTweenTime, nextGlareHideConfig, (AbstractGoTween tween) =>
            {

            }));

            // Start the animation for the current side symbol change
            tweenFlow.play();
            yield return StartCoroutine(tweenFlow.waitForCompletion());

            // destroy previous animation complete
            tweenFlow.destroy();

            //assign active target
            m_SideBarSymbolActive = target_pool_index;

            // Because the active symbol was just updated, this index differs from it; for example,
            // active 1 gives a choice of 2, 3 or 0.
            target_pool_index = generateNextSideReelIndex();

            tweenFlow = new GoTweenFlow();

            //tween colour of next symbol sprite
            tweenFlow.insert(0.0f, new GoTween(m_SideBarSymbolPool[target_pool_index], m_SideBarTweenTime, targetPoolHideConfig, (AbstractGoTween tween) =>
            {

            }));
            tweenFlow.insert(0.0f, new GoTween(m_SideBarSymbolPool[m_SideBarSymbolActive], m_SideBarTweenTime, targetPoolShowConfig, (AbstractGoTween tween) =>
            {

            }));

            //tween glare sprite of next side reel target
            tweenFlow.insert(0.0f, new GoTween(m_SideBarSymbolPool[target_pool_index].glareSprite, m_SideBarTweenTime, nextGlareHideConfig, (AbstractGoTween tween) =>
            {

            }));
            tweenFlow.insert(0.0f, new GoTween(m_SideBarSymbolPool[m_SideBarSymbolActive].glareSprite, m_SideBarTweenTime, nextGlareShowConfig, (AbstractGoTween tween) =>
            {

            }));

            // Start the animation for the current side symbol change
            tweenFlow.play();
            yield return StartCoroutine(tweenFlow.waitForCompletion());
        }

        /// <summary>
        /// Returns a uniformly random pool index other than the active one.
        /// </summary>
        private int generateNextSideReelIndex()
        {
            // Generate available symbol indexes
            int[] todo_indexes = new int[TOTAL_SIDE_REEL_SYMBOLS - 1];
            for (int index = 1; index < TOTAL_SIDE_REEL_SYMBOLS; ++index)
            {
                // Lists the other slots in wraparound order; with active 2 the list is 3, 0, 1.
                todo_indexes[index - 1] = (m_SideBarSymbolActive + index) % TOTAL_SIDE_REEL_SYMBOLS;
            }

            // The integer Random.Range excludes its upper bound, so this picks one of the three
            // entries.
            return todo_indexes[UnityEngine.Random.Range(0, todo_indexes.Length)];
        }

        //ISymbolsToWildSideExperienceAnimationController Implementation

        public void Setup(MachineSettings settings)
        {
            m_MachineSettings = settings;
        }

        /// <summary>
        /// Waits one frame, then runs the highlight loop until OnSpinEnd clears its flag.
        /// </summary>
        public IEnumerator OnSpinStart()
        {
            // wild reels activation animation
            yield return null;
            yield return StartCoroutine(wildReelAnimation());
        }

        public IEnumerator OnSpinEnd(SymbolsToWildSideExperienceWin win, bool wasStopSpinPressed)
        {
            // Saved so the values can be restored after this spin.
            float normal_tween_time = m_SideBarTweenTime;
            float normal_spin_speed_pitch = m_SpinSpeedSoundPitch;

            //increase spin speed and wild symbol change speed based on stop spin
            if (wasStopSpinPressed)
            {
                // Halves the conversion durations when the player pressed stop.
                m_SpinSpeedSoundPitch = 0.5f;
            }

            m_SideBarAnimationIsRunning = false;

            //wait for next frame before initiation of next animations
            yield return null;
            // Waits for the looping coroutine to exit, so the final pass cannot overlap a random
            // one.
            while (m_SideBarIterationPeriod)
                yield return new WaitForEndOfFrame();

            yield return StartCoroutine(wildReelAnimationStop(symbolToSideBarIndex(win.sharedSymbolTag)));

            // With no converted symbols, only the side bar settles.
            if (win.symbolsData.Count > 0)
            {
                //main symbol conversion animation
                yield return StartCoroutine(symbolsTransformAnimation(win));
            }

            //restore Machine Parameters
            m_SideBarTweenTime = normal_tween_time;
            m_SpinSpeedSoundPitch = normal_spin_speed_pitch;

        }

        /// <summary>
        /// Shrinks every winning symbol to scale 0 together while smoke grows and fades over each
        /// one, swaps each symbol to the wild sprites, then scales the symbols back to 1.
        /// </summary>
        IEnumerator symbolsTransformAnimation(SymbolsToWildSideExperienceWin win)
        {
            // tween of the symbols to scale 0 and back while a smoke object grows and fades out.

            //initial disappear animation for trasnsform
            GoTweenFlow symbolsDisappear = new GoTweenFlow();

            for (int index = 0; index < win.symbolsData.Count; ++index)
            {
                var sd = win.symbolsData[index];

                var scale_zero = GoKitTweenExtensions.scaleTo(sd.symbol.gameObject.transform, 0.5f * m_SpinSpeedSoundPitch, 0.0f);
                scale_zero.easeType = GoEaseType.BackIn;

                symbolsDisappear.insert(0.0f, scale_zero);

                // The smoke is added to the symbol's reel and then placed at the symbol's
                // position.
                var smoke = Object.Instantiate(m_GlareSpritePrefab) as GameObject;

                sd.reel.addReelObject(smoke);
                smoke.transform.position = sd.symbol.gameObject.transform.position;

                var smoke_flow = new GoTweenFlow();

                var fadeout_smoke = GoKitExtensions.Fade(smoke.GetComponentInChildren<tk2dSprite>(), 1.0f * m_SpinSpeedSoundPitch, 0);
                var grow_smoke = GoKitTweenExtensions.scaleTo(smoke.transform, 1.0f * m_SpinSpeedSoundPitch, 1.5f);

                smoke_flow.insert(0.0f, fadeout_smoke);
                smoke_flow.insert(0.0f, grow_smoke);

                // Smoke flows are not awaited, so the smoke keeps running through the sprite swap
                // and the reappear tween.
                smoke_flow.play();
            }

            symbolsDisappear.play();

            yield return StartCoroutine(symbolsDisappear.waitForCompletion());

            // change reel strip textures

            foreach (var sd in win.symbolsData)
            {
                // Sprite names are taken from the machine settings, which Setup must have
                // supplied.
                var m_WildSymbol = m_MachineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames(OddsData.SYMBOLS.WILD);
                sd.symbol.setSymbol(10, m_WildSymbol, m_MachineSettings.HEIGHT_CONFIGURATION);
            }

            symbolsDisappear.destroy();

            //new symbols appear animation

            symbolsDisappear = new GoTweenFlow();
            for (int index = 0; index < win.symbolsData.Count; ++index)
            {
                var scale_one = GoKitTweenExtensions.scaleTo(win.symbolsData[index].symbol.gameObject.transform, 0.5f * m_SpinSpeedSoundPitch, 1.0f);
                scale_one.easeType = GoEaseType.BackOut;

                symbolsDisappear.insert(0.0f, scale_one);
            }

            symbolsDisappear.play();

            // The sound plays as the symbols start to reappear, under the given key and a 1.0
            // interval.
            SoundManager.sharedManager().playEffectAndBlockForInterval(m_WildTransitionSound, "ReelWildTransition", 1.0f);

            yield return StartCoroutine(symbolsDisappear.waitForCompletion());

        }
    }
}
