/*
 * Animates the jumping wild symbols across a spin in three coroutine steps that the side
 * experience calls in order. SpinStartEvent flies each wild onto the board and leaves it hovering.
 * SpinEndEvent drops every wild onto its winning symbol at once and waits for the landing, and
 * PostSymbolsTransformedEvent removes the wilds and plays landing effects. One holder per win
 * symbol is kept in m_JWList between spins, so a wild that landed last spin rises again from that
 * same spot on the next spin.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class RedRidingHoodJumpingWildAnimationController :
        MonoBehaviour,
        IJumpingWildsSideExperienceAnimationController
    {
        #region Serialized Fields

        /// <summary>
        /// Candidate positions a new wild can fly to; each spin draws from a fresh copy, so two new
        /// wilds in the same spin never share a node.
        /// </summary>
        [SerializeField] private Vector3[]          m_EntryNodes;
        [SerializeField] private SpritesHolder      m_JumpingWildPrefab;
        [SerializeField] private GameObject         m_LandingParticlePrefab;
        [SerializeField] private AudioClip          m_LandingSound;
        [SerializeField] private AudioClip          m_RiseSound;
        [SerializeField] private AudioClip          m_FlySound;
        /// <summary>
        /// Where a newly created wild appears before it tweens to its entry node.
        /// </summary>
        [SerializeField] private Vector3            m_OffScreenLoc;

        #endregion

        #region Unserialized Fields

        /// <summary>
        /// Indexed in step with win.symbols; entries persist across spins so their start_loc can be
        /// reused.
        /// </summary>
        private List<JumpingWildDataHolder>         m_JWList;

        #endregion

        #region MonoBehaviour

        private void Awake()
        {
            m_JWList = new List<JumpingWildDataHolder>();
        }

        private void Start()
        {

        }

        private void Update()
        {

        }

        #endregion

        #region Interface Methods

        public IEnumerator SpinStartEvent(JumpingWildsSideExperienceWin win)
        {
            // Tween JumpingWilds onto the top of the board
            var entry_nodes = new List<Vector3>(m_EntryNodes);
            for (int i = 0; i < win.symbols.Count; i++)
            {
                GoTweenChain chain = new GoTweenChain();
                // No holder yet at this index: create one off screen and fly it to a random unused
                // entry node, e.g. with three nodes the first new wild picks from three and the
                // second from the remaining two.
                if (m_JWList.Count <= i)
                {
                    var jw = new JumpingWildDataHolder();
                    m_JWList.Add(jw);
                    jw.jumpingwild_object = GameObject.Instantiate(m_JumpingWildPrefab) as SpritesHolder;
                    jw.jumpingwild_object.transform.position = m_OffScreenLoc;
                    var index = UnityEngine.Random.Range(0, entry_nodes.Count);
                    GoTween enter_screen_tween = jw.jumpingwild_object.transform.positionTo(0.5f, entry_nodes[index], false);
                    entry_nodes.RemoveAt(index);
                    enter_screen_tween.easeType = GoEaseType.CircInOut;
                    chain.append(enter_screen_tween);
                }
                else
                {
                    // Existing holder: spawn a fresh wild at the target it landed on last spin,
                    // because PostSymbolsTransformedEvent destroyed the previous object.
                    var jw = (JumpingWildDataHolder)m_JWList[i];
                    jw.jumpingwild_object = GameObject.Instantiate(m_JumpingWildPrefab) as SpritesHolder;
                    jw.jumpingwild_object.transform.position = jw.start_loc;
                    SoundManager.sharedManager().playEffect(m_RiseSound);
                }

                var data = m_JWList[i];
                data.phase = JumpingWildPhase.START_IN;

                // Flying tween
                var flying_tween_config = new GoTweenConfig ();
                // A relative +75 on y with PingPong over 10 iterations of 0.75s bobs the wild up
                // and down for about 7.5s after it reaches its node.
                flying_tween_config.iterations = 10;
                flying_tween_config.loopType = GoLoopType.PingPong;
                GoTweenConfig tween_move = flying_tween_config.position( new Vector3(0f, 75f, 0f), true );
                var fly_tween = Go.to (data.jumpingwild_object.transform, 0.75f, flying_tween_config);
                fly_tween.easeType = GoEaseType.SineInOut;
                chain.append ( fly_tween );

                // Stored so SpinEndEvent can destroy the hover before landing.
                data.current_tween = chain;
                chain.play();
                SoundManager.sharedManager().playEffect(m_FlySound);
            }
            // Drop holders beyond this win's symbol count, e.g. 4 holders and 2 symbols removes
            // the last 2.
            if (win.symbols.Count < m_JWList.Count)
            {
                m_JWList.RemoveRange(win.symbols.Count, m_JWList.Count - win.symbols.Count);
            }
            // Returns at once; the tweens keep running on their own.
            yield return null;
        }

        /// <summary>
        /// Relies on SpinStartEvent having run with the same win, since m_JWList is indexed by
        /// symbol position here.
        /// </summary>
        public IEnumerator SpinEndEvent(JumpingWildsSideExperienceWin win)
        {
            // Tween the JumpingWilds into the correct locations
            if (win.symbols.Count > 0)
            {
                var enter_tweens = new GoTweenFlow();
                for (int i = 0; i < win.symbols.Count; i++)
                {
                    var jw = m_JWList[i];
                    if (jw.current_tween != null)
                    {
                        jw.current_tween.destroy();
                    }

                    jw.phase = JumpingWildPhase.AT_TARGET;
                    Vector3 target = win.symbols[i].symbol.transform.position;
                    // Remembered so the next spin's reused wild starts from this spot.
                    jw.start_loc = target;
                    // Per wild: rise for 0.5s to 75 above the target, then at 0.5s drop onto it in
                    // 0.2s while sprites[1] shrinks to half size, both with a BackOut overshoot.
                    var sequence = new GoTweenFlow();
                    var rise_tween = jw.jumpingwild_object.transform.positionTo(0.5f, target + new Vector3( 0f, 75f, 0f ), false);
                    var drop_tween = jw.jumpingwild_object.transform.positionTo(0.2f, target, false);
                    var scale_tween = jw.jumpingwild_object.sprites[1].transform.scaleTo(0.2f, 0.5f, false);
                    drop_tween.easeType = GoEaseType.BackOut;
                    scale_tween.easeType = GoEaseType.BackOut;
                    rise_tween.easeType = GoEaseType.CircInOut;
                    var seq = sequence.insert ( 0f, rise_tween ).insert( 0.5f, drop_tween ).insert ( 0.5f, scale_tween );;
                    // Every sequence starts at time 0 of one shared flow, so all wilds land
                    // together and the single wait below covers them all.
                    enter_tweens.insert ( 0f, sequence );
                    jw.current_tween = enter_tweens;
                }
                enter_tweens.play ();
                yield return StartCoroutine (enter_tweens.waitForCompletion());
            }

            yield return null;
        }

        public IEnumerator PostSymbolsTransformedEvent(JumpingWildsSideExperienceWin win)
        {
            // Destroy the JumpingWilds
            foreach (var item in m_JWList)
            {
                // Only the objects are destroyed; holders stay in m_JWList with their start_loc
                // for the next spin.
                if (item.jumpingwild_object != null) UnityEngine.Object.Destroy(item.jumpingwild_object.gameObject);
            }

            // Spawn landing particles
            foreach (var data_holder in win.symbols)
            {
                var particle = GameObject.Instantiate(m_LandingParticlePrefab) as GameObject;
                particle.transform.position = data_holder.symbol.sprite.transform.position;
                // Translate with only a direction works in local space, so this moves the particle
                // one unit along its own forward axis.
                particle.transform.Translate(Vector3.forward);
                SoundManager.sharedManager().playEffect(m_LandingSound);
            }

            yield return null;
        }

        #endregion

        #region JumpingWildDataHolder

        /// <summary>
        /// Per-wild state: the spawned object, where it last landed, its animation phase and the
        /// tween currently driving it.
        /// </summary>
        private class JumpingWildDataHolder
        {
            public SpritesHolder jumpingwild_object;
            public Vector3 start_loc;   // The location that the Jumping Wild starts from
            AbstractGoTween m_cTween;   // The GoKit tween
            public JumpingWildPhase phase;      // The IJW Animation phase
            public System.Action<JumpingWildDataHolder> OnTweenEnd;

            public AbstractGoTween current_tween
            {
                get
                {
                    return m_cTween;
                }
                // Assigning a tween also registers the completion callback, which raises
                // OnTweenEnd when a listener is set.
                set
                {
                    m_cTween = value;
                    m_cTween.setOnCompleteHandler ( tween_onComplete );
                }
            }
            private void tween_onComplete ( AbstractGoTween tween ) {
                if (OnTweenEnd != null)
                {
                    OnTweenEnd(this);
                }
            }
        }

        #endregion

        #region JumpingWildPhase

        private enum JumpingWildPhase
        {
            NONE,
            START_OUT,
            START_IN,
            FLY_IN,
            HOVER,
            AT_TARGET
        }

        #endregion
    }
}
