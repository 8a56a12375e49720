/*
 * Attaches a race leaderboard to a slot machine object and keeps it in step with a RaceManager's
 * polling, state changes and timer. Create adds the component, and Construct stores the settings,
 * parent, manager and player. When DisplayInitialState finds no leaderboard, tryToGenerateRace
 * builds one from a prefab if a race is enabled and lists this machine's tag, and it subscribes to
 * the manager's events the first time. Spin start and spin end clear and set
 * m_wasPollingCalledAfterSpinEnded, and every coroutine here waits on that flag, so leaderboard
 * updates land only after a spin has finished. The bet handlers compare the machine's bet with the
 * race's minimum and maximum to show or clear the out-of-range notice.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MelriRia;

using SimpleJSON;
using BestHTTP;

namespace MelriRia
{

    /// <summary>
    /// The win-related interface members do nothing beyond returning false or paying out zero; what
    /// this component shows comes from the leaderboard object it creates and the popups and screens
    /// it launches.
    /// </summary>
    public class RaceSideExperienceDisplayer : MonoBehaviour, ISideExperienceDisplayer
    {
        bool _shouldDisableQuickSpin;
        public bool shouldDisableQuickSpin
        {
			get
			{
				return _shouldDisableQuickSpin;
			}
			
			set
			{
				_shouldDisableQuickSpin = value;
			}
        }

        bool _shouldDisableStopSpin;
        public bool shouldDisableStopSpin
        {
            get
            {
                return _shouldDisableStopSpin;
            }
            
            set
            {
                _shouldDisableStopSpin = value;
            }
        }

        // Race Fields
        private MachineSettings m_machineSettings = null;

        /// <summary>
        /// Instantiated leaderboard; it stays null until tryToGenerateRace builds it. Most handlers
        /// check it first, so they do nothing before a leaderboard exists or after
        /// OnApplicationPause destroys it, since Unity reports destroyed objects as equal to null.
        /// </summary>
        private GameObject m_raceLeaderboardObject = null;

        private GameObject m_prefab = null;

        private GameObject m_parent = null;

        /// <summary>
        /// Source of race state and events; the race script and the join popup read their values
        /// from it.
        /// </summary>
        private RaceManager m_raceManager = null;

        /// <summary>
        /// Component on the leaderboard object; it is assigned in the same step as
        /// m_raceLeaderboardObject and is used only behind that object's null check.
        /// </summary>
        private RaceLeaderboardScript m_raceScript = null;

        private Vector3 m_bettingRangeTextPosition;

        /// <summary>
        /// Bet recorded on the last bet up or down press. onMaxBetPressed compares against it: if
        /// 100 was recorded and max bet raises the bet to 500, the press counts as a bet up.
        /// </summary>
        private long m_raceMaxBet = 0;

        /// <summary>
        /// Starts true and is set back to true each time a leaderboard is generated, and the first
        /// spin start clears it. So the out-of-range check at spin start runs once per generated
        /// leaderboard.
        /// </summary>
        private bool m_wasBetChangedSinceRequestSent = true;

        /// <summary>
        /// True while the last notice shown was in range. Only a crossing of the range bounds shows
        /// a new notice, so repeated presses on the same side show nothing.
        /// </summary>
        private bool m_shouldShowBetChange = true;

        /// <summary>
        /// Set on resume, so that the next polling success rebuilds the leaderboard instead of
        /// refreshing it.
        /// </summary>
        private bool m_shouldCloseLeaderboard = false;
        /// <summary>
        /// False from spin start to spin end, and every coroutine here waits a frame at a time
        /// while it is false. It starts true, so nothing waits before the first spin.
        /// </summary>
        private bool m_wasPollingCalledAfterSpinEnded = true;

        private DateTime m_raceGeneratedDateTime = DateTime.MinValue;

        /// <summary>
        /// Guards the subscriptions, so that rebuilding the leaderboard after a resume does not add
        /// each handler again, which would make every event fire it twice.
        /// </summary>
        private bool m_hadLeaderboardSubscribed = false;

        private Player m_player = null;

        /// <summary>
        /// Set from outside to queue a screen prefab for launch. While it is null, the race-ended
        /// and no-connection screens are skipped.
        /// </summary>
        private Action<GameObject, Action<Screen>> m_addScreenToScreenLaunchingQueue;

        public Action<GameObject, Action<Screen>> addScreenToScreenLaunchingQueue
        {
            get
            {
                return m_addScreenToScreenLaunchingQueue;
            }

            set
            {
                m_addScreenToScreenLaunchingQueue = value;
            }
        }

        /// <summary>
        /// Fills in the fields right after adding the component, so they are set before Unity calls
        /// Start.
        /// </summary>
        public static ISideExperienceDisplayer Create(GameObject parent, MachineSettings machineSettings, RaceManager raceManager, Player player)
        {
            RaceSideExperienceDisplayer racer = parent.AddComponent<RaceSideExperienceDisplayer>();
            racer.Construct(machineSettings, parent, raceManager, player);
            return racer;
        }

        private void Construct(MachineSettings machineSettings, GameObject parent, RaceManager raceManager, Player player)
        {
            m_player = player;
            m_raceManager = raceManager;
            m_parent = parent;
            m_machineSettings = machineSettings;
            // Reads the Machine component on the parent; if it is missing, GetComponent returns
            // null and this line throws.
            m_bettingRangeTextPosition = m_parent.GetComponent<Machine>().machineGUI.betLabelObject.transform.parent.transform.position;
        }

        void Start()
        {
            SetupPandaRaceExperience();
        }

        private void SetupPandaRaceExperience()
        {
        }

        public bool hasSideExperienceToDisplay (IWin win)
		{
			return false;
		}
		
		/// <summary>
		/// The callback runs at once with 0, so a caller waiting on it always gets an answer with
		/// no added win.
		/// </summary>
		public void DisplaySideExperience(IWin win, bool isStopSpinPressed, Action<long> onWinEnd)
		{
            onWinEnd(0);
		}

        /// <summary>
        /// Holding the flag false makes polling and disable coroutines started during the spin wait
        /// for its end. With a minimum of 100, a maximum of 1000 and a bet of 50, the first spin
        /// after generation shows the out-of-range notice.
        /// </summary>
        public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult)
        {
            m_wasPollingCalledAfterSpinEnded = false;

            if (m_raceLeaderboardObject != null)
            {
                if (m_wasBetChangedSinceRequestSent)
                {
                    m_wasBetChangedSinceRequestSent = false;
                    long playerBet = m_parent.GetComponent<Machine>().getBet();
                    if (playerBet < m_raceManager.minimalRaceBet || playerBet > m_raceManager.maximalRaceBet)
                    {
                        m_raceScript.showPlayerOutOfBetRange();
                    }
                }
                m_raceScript.onSpinPressed();
            }   
        }

        public void DisplaySideExperienceOnSpinEnd()
        {
            // Setting the flag first lets the routine started here, and any routine already
            // waiting, run on this or the next frame end.
            m_wasPollingCalledAfterSpinEnded = true;

            Coroutine coroutine = StartCoroutine(racePollingSuccessRoutine());
        }

        /// <summary>
        /// Waits for the spin to end, then queues the race-ended screen if a launcher is set and
        /// tells the script the race is disabled.
        /// </summary>
        IEnumerator raceDisableRoutine()
        {
            while (!m_wasPollingCalledAfterSpinEnded)
            {
                yield return new WaitForEndOfFrame();
            }

            if (m_raceLeaderboardObject != null)
            {
                if (addScreenToScreenLaunchingQueue != null)
                {
                    addScreenToScreenLaunchingQueue(m_raceScript.raceEndedPrefab, (screen) => { });
                }

                m_raceScript.onRaceDisabled();
            }

        }

        /// <summary>
        /// The checks are independent, so one transition can trigger several. For example,
        /// NO_INTERNET to ACTIVE calls onRaceStart and runConnectedBack, and it also shows the join
        /// popup when the manager's last successful poll had no race.
        /// </summary>
        private void onRaceStateChange(e_raceStates previousState, e_raceStates currentState)
        {

            if (m_raceLeaderboardObject != null)
            {

                if (currentState.Equals(e_raceStates.CONNECTED_WITH_ACTIVE_RACE_STATE))
                {
                    m_raceScript.onRaceStart();
                }

                // A drop to no race only counts as an ending while the race's time has not run
                // out (the manager clears isRaceEnabled before telling; a timer end was shown).
                if (currentState.Equals(e_raceStates.CONNECTED_WITH_NO_RACE_STATE) && m_raceManager.timeLeft > 0)
                {
                    Coroutine coroutine = StartCoroutine(raceDisableRoutine());
                }

                if (previousState.Equals(e_raceStates.NO_INTERNET_CONNECTION_STATE))
                {
                    if (currentState.Equals(e_raceStates.CONNECTED_WITH_NO_RACE_STATE) || currentState.Equals(e_raceStates.CONNECTED_WITH_ACTIVE_RACE_STATE))
                    {
                        m_raceScript.runConnectedBack();
                    }
                }

                // When a race drops its connection, the no-connection screen is queued only while
                // the leaderboard is not minimized, but the disconnect is handled either way.
                if (previousState.Equals(e_raceStates.CONNECTED_WITH_ACTIVE_RACE_STATE) )
                {
                    if (currentState.Equals(e_raceStates.NO_INTERNET_CONNECTION_STATE))
                    {
                        if (!m_raceScript.isCurrentStateMinimized())
                        {
                            if (addScreenToScreenLaunchingQueue != null)
                            {
                                addScreenToScreenLaunchingQueue(m_raceScript.noConnectionPrefab, (screen) => { });
                            }
                        }
                        m_raceScript.handleMidRaceDisconnect();
                    }
                }

                // Losing connection with no race running is handled the same way, but without
                // queuing a screen.
                if (previousState.Equals(e_raceStates.CONNECTED_WITH_NO_RACE_STATE) )
                {
                    if (currentState.Equals(e_raceStates.NO_INTERNET_CONNECTION_STATE))
                    {
                        m_raceScript.handleMidRaceDisconnect();
                    }
                }

                // A race appearing during a connected session announces itself with the join
                // popup.
                if (previousState.Equals(e_raceStates.CONNECTED_WITH_NO_RACE_STATE)){
                    if(currentState.Equals(e_raceStates.CONNECTED_WITH_ACTIVE_RACE_STATE)){
                        showJoinedRacePopup();
                    }
                }

                // On reconnecting into a race, the popup appears only if the last successful poll
                // saw no race, so a race that was already running is not announced twice.
                if (previousState.Equals(e_raceStates.NO_INTERNET_CONNECTION_STATE) && currentState.Equals(e_raceStates.CONNECTED_WITH_ACTIVE_RACE_STATE) && !m_raceManager.wasThereARaceOnLastSuccessfulPoll)
                {
                    showJoinedRacePopup();
                }
            }
        }

        /// <summary>
        /// A timer ending takes the same disable path as a race dropping while time remains.
        /// </summary>
        private void onRaceTimeOver()
        {
            Coroutine coroutine = StartCoroutine(raceDisableRoutine());
        }

        /// <summary>
        /// After a resume, the flag is used once to rebuild the leaderboard; every other successful
        /// poll just refreshes it.
        /// </summary>
        private void onRacePollingSuccess()
        {
            if (m_shouldCloseLeaderboard)
            {
                m_shouldCloseLeaderboard = false;
                Coroutine coroutine = StartCoroutine(tryToGenerateRace());
            }
            else
            {
                Coroutine coroutine = StartCoroutine(racePollingSuccessRoutine());
            }
        }

        private void onRaceTimerUpdate()
        {
            if (m_raceLeaderboardObject != null)
            {
                if (m_raceManager.isRaceEnabled)
                {
                    m_raceScript.updateRaceTimer();
                }
            }
        }

        /// <summary>
        /// Refreshes the leaderboard from the latest poll once the spin has ended, but only while a
        /// leaderboard exists and the race is enabled.
        /// </summary>
        IEnumerator racePollingSuccessRoutine()
        {

            while (!m_wasPollingCalledAfterSpinEnded)
            {
                yield return new WaitForEndOfFrame();
            }
            
            if (m_raceLeaderboardObject != null)
            {
                if (m_raceManager.isRaceEnabled)
                {
                    m_raceScript.onRaceInfoPollingSuccess();
                }
            }           
        }


        /// <summary>
        /// Generates only when no leaderboard exists, so later calls leave the current one in
        /// place.
        /// </summary>
        public void DisplayInitialState(ResultSet spinResult)
        {

            if (m_raceLeaderboardObject == null)
            {
                
                Coroutine coroutine = StartCoroutine(tryToGenerateRace());
            }
        }


        /// <summary>
        /// Both bet buttons record the new bet and then re-check it against the race range.
        /// </summary>
        public void onBetDownPressed()
        {
            m_raceMaxBet = m_parent.GetComponent<Machine>().getBet();
            onBetChange();
        }

        public void onBetUpPressed()
        {
            m_raceMaxBet = m_parent.GetComponent<Machine>().getBet();
            onBetChange();
        }

        /// <summary>
        /// Counts as a bet up only when max bet raised the bet above the last recorded value.
        /// </summary>
        public void onMaxBetPressed()
        {
            if (m_parent.GetComponent<Machine>().getBet() > m_raceMaxBet)
            {
                onBetUpPressed();
            }
        }

        /// <summary>
        /// Shows a notice only when the bet crosses the range. With a minimum of 100 and a maximum
        /// of 1000, a bet of 2000 shows out-of-range, a later 3000 shows nothing, and then 500
        /// shows in-range.
        /// </summary>
        private void onBetChange()
        {

            long bet = m_parent.GetComponent<Machine>().getBet();

            if (m_raceManager != null)
            {
                if (m_raceLeaderboardObject != null && m_raceManager.isRaceEnabled)
                {
                    if (bet > m_raceManager.maximalRaceBet || bet < m_raceManager.minimalRaceBet)
                    {
                        if (m_shouldShowBetChange)
                        {
                            m_raceScript.showPlayerOutOfBetRange();
                            m_shouldShowBetChange = false;
                        }
                    }
                    else
                    {
                        if (!m_shouldShowBetChange)
                        {
                            m_raceScript.showPlayerInBetRange();
                            m_shouldShowBetChange = true;
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Builds the leaderboard only when the machine list is present, a race is enabled and this
        /// machine's tag is listed; otherwise it only waits and returns.
        /// </summary>
        IEnumerator tryToGenerateRace()
        {

            bool wasRaceStarted = false;
            long currentBet = 0;

            while (!m_wasPollingCalledAfterSpinEnded)
            {
                yield return new WaitForEndOfFrame();
            }

            if (m_raceManager.raceMachines != null)
            {
                if (m_raceManager.isRaceEnabled)
                {
                    if (m_raceManager.raceMachines.Contains(m_machineSettings.MACHINE_TAG))
                    {
                        m_wasBetChangedSinceRequestSent = true;
                        wasRaceStarted = true;
                        // The prefab name comes from a localized string and is loaded for this
                        // machine's tag.
                        m_prefab = ResourceManager.sharedManager.LoadPrefab(Native.GetString(e_LocalizationKeys.RACE_PREFAB_NAME), m_machineSettings.MACHINE_TAG);
                        m_raceLeaderboardObject = Instantiate(m_prefab) as GameObject;
                        m_raceScript = m_raceLeaderboardObject.GetComponent<RaceLeaderboardScript>();
                        m_raceScript.setRaceManager(m_raceManager);
                        // Both the betting-range anchor and the leaderboard anchor are bound to
                        // the main camera.
                        m_raceScript.bettingRangeObject.transform.parent.gameObject.GetComponent<tk2dCameraAnchor>().AnchorCamera = Camera.main;
                        m_raceLeaderboardObject.GetComponent<tk2dCameraAnchor>().AnchorCamera = Camera.main;
                        // As a child of the machine object, the leaderboard is destroyed together
                        // with it.
                        m_raceLeaderboardObject.transform.parent = m_parent.transform;

                        m_raceScript.setLeaderboardInitialState();

                        if (!m_hadLeaderboardSubscribed)
                        {
                            m_raceManager.onRaceInfoPollingSuccess += onRacePollingSuccess;
                            m_raceManager.onRaceStateChange += onRaceStateChange;
                            m_raceManager.timeUpdateEvent += onRaceTimerUpdate;
                            m_raceManager.raceTimeOverEvent += onRaceTimeOver;
                            m_hadLeaderboardSubscribed = true;

                        }
                        currentBet = m_parent.GetComponent<Machine>().getBet();
                        // The range is inclusive: with a maximum of 1000, a bet of exactly 1000
                        // counts as in range, while 1001 grays out the leaderboard.
                        if (currentBet >= m_raceManager.minimalRaceBet && currentBet <= m_raceManager.maximalRaceBet)
                        {
                            m_shouldShowBetChange = true;
                        }
                        else
                        {
                            m_shouldShowBetChange = false;
                            m_raceScript.grayOutLeaderboardOnMachineEnter();
                        }
                        currentBet = m_parent.GetComponent<Machine>().getBet();
                    }
                }
            }

            while (!m_wasPollingCalledAfterSpinEnded)
            {
                yield return new WaitForEndOfFrame();
            }

            if (wasRaceStarted)
            {
                // The flag lives on the manager, so the join popup appears once per session for
                // every displayer sharing that manager.
                if (!m_raceManager.wasRaceStartedShownThisSession)
                {
                    m_raceManager.wasRaceStartedShownThisSession = true;
                    showJoinedRacePopup();
                }

            }
        }

        /// <summary>
        /// Pausing destroys the leaderboard. Resuming marks it for rebuilding and asks for a poll,
        /// whose success handler then regenerates it, if the handler was subscribed earlier.
        /// </summary>
        private void OnApplicationPause(bool isApplicationPaused)
        {
            if (isApplicationPaused)
            {
                if (m_raceLeaderboardObject != null)
                {
                    Destroy(m_raceLeaderboardObject);
                }

            }
            else
            {
                m_shouldCloseLeaderboard = true;
                m_raceManager.pollInfoManualy();
            }
        }

        /// <summary>
        /// Stops waiting coroutines and removes the handlers, so the manager no longer calls into a
        /// destroyed component. Removing handlers that were never added does nothing for C# events.
        /// </summary>
        private void OnDestroy()
        {
            StopAllCoroutines();
            m_raceManager.onRaceInfoPollingSuccess -= onRacePollingSuccess;
            m_raceManager.timeUpdateEvent -= onRaceTimerUpdate;
            m_raceManager.raceTimeOverEvent -= onRaceTimeOver;
            m_raceManager.onRaceStateChange -= onRaceStateChange;
        }

        /// <summary>
        /// Needs m_raceScript to be set, because the popup prefab comes from it; the popup gets the
        /// player and the manager's race description.
        /// </summary>
        private void showJoinedRacePopup()
        {
            GameObject racepopup = Instantiate(m_raceScript.raceStartPrefab);
            racepopup.GetComponent<RaceStartedPopupScript>().setPlayer(m_player);
            racepopup.GetComponent<RaceStartedPopupScript>().setDescriptionText(m_raceManager.raceDescription);
        }
        
        /// <summary>
        /// The remaining interface members have no race behaviour, and leaving the machine never
        /// asks to confirm a loss of progress.
        /// </summary>
        public void DisplaySideExperienceOnFollowUpSpin ( ISpinResult spinResult ) {
		}
		
		public void SetOnDisplayWinGain ( Action<long> onWinGain ) {
		}
		
		public void OnMachineExit () {
		}

		public bool shouldPromptProgressLossOnExit () {
			return false;
		}
		
		public void SetOnFreeSpinsUpdate ( Action onFreeSpinsUpdate ) {
		}
    }

}
