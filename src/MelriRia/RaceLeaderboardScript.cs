using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using System;

namespace MelriRia
{
    /// <summary>
    /// Race leaderboard with three layers, minimized, semi and full, that slide in and out of view
    /// against each other. It also has a lobby mode in which only the full layer slides in and out.
    /// anyMenuIsOnTheMove is set while a slide runs, and the coroutines that change state wait for
    /// it to clear.
    /// </summary>
    public class RaceLeaderboardScript : MonoBehaviour
    {
        #region Inspector Variables
        public GameObject raceEndedPrefab; //general prefab used to disable race if it is still shown on screen whenever user loads lobby.

        public GameObject raceStartPrefab; //general prefab used to show the race has started once machines are loaded.

        public GameObject noConnectionPrefab; //infromation prefab displaying that the Leaderboard was no connection mid race and coins have been refunded upon reconnection 

        public GameObject minimizedState;

        public GameObject semiMinimizedState;

        public GameObject fullyOpenedState;

        public TextMeshPro semiTimerObjectText;

        public TextMeshPro semiMinimizedPrizePoolText;

        public TextMeshPro fullPrizePoolText;

        public TextMeshPro fullTimerObjectText;

        public GameObject leaderboardPlayerPrefabSemi;

        public GameObject leaderboardPlayerPrefabFull;

        public GameObject semiStateScrollableContent;

        public GameObject fullStateScrollableContent;

        public GameObject infoScreen;

        public GameObject bettingRangeObject;

        public GameObject[] topThreePlayers;

        public GameObject topThreeArea;

        public TextMeshPro[] prizeAreaRankings;

        public GameObject prizeArea;

        public tk2dUIScrollableArea semiStateScrollableArea;

        public tk2dUIScrollableArea fullStateScrollableArea;

        public TextMeshPro fullDynamicTitle;
        public TextMeshPro fullDescription;

        public TextMeshPro semiDynamicTitle;

        public TextMeshPro minBetText;

        public TextMeshPro maxBetText;

        public tk2dUIItem minimizedStateExpandButton;

        public tk2dUIItem semiMinimizedStateExpandButton;

        public tk2dUIItem semiMinimizedStateCollapseButton;

        public tk2dUIItem fullyOpenedStateCollapseButton;

        public tk2dUIItem fullyCloseButton; //visible in fully opened state gives animation and full disable of leaderboard when in such state.

        public tk2dUIItem minimizedStateRaceEndedButton;

        public tk2dUIItem disconnectedButton;

        public tk2dUIItem rankButton;

        public tk2dUIItem topThreeButton;

        public tk2dUIItem prizesButton;

        public tk2dUIItem infoButton;

        public tk2dUIItem infoCloseButton;

        public tk2dUIItem screenButton;

        public Sprite searchingForPlayerSprite;

        public AudioClip bettingInRangeSound;

        public AudioClip bettingOutRangeSound;

        #endregion

        #region MaterialInspectorVariables
        [SerializeField]
        Material darkeningMaterial;

        [SerializeField]
        Material[] textsMaterialsToDarken;

        [SerializeField]
        Material rendererMat;
        #endregion


        #region Constants
        const float FULL_SCROLLABLE_CONTENT_HEIGHT = 2.38f; //the amount we want the size of the scrollbable area to vary so it could be bigger or smaller depending on the amount of relevant rows to show
        const float PLAYER_PICTURE_OFFSET = 4f;
        const float PLAYER_PADDING = -115f; //Value added to each row, for semi-state.
        const float PLAYER_FULL_PADDING = -80f; //Value added to each row, for fully opened/open-state.
        const float TIMER_MINUTE_ADDITION = 0.5f;

        const string NO_PLAYER_NAME = "-----"; //string for indication that the row in the leaderboard has no player yet.
        const string NO_PLAYER_STATUS = @"Searching"; //String for indication that the player is still a search on our server list.
        const string ME = @"Me"; //Self-explanatory
        const string MINIMIZED_NO_CONNECTION_SPRITE = "minimized_no_connection";
        const string MINIMIZED_CONNECTION_SPRITE = "minimized_yes_connection";
        const string ME_STRIP_BACKGROUND_SPRITE = "background_me_strip";
        const string ME_BACKGROUND_SPRITE = "background_me";
        #endregion

        #region Private Members
        GameObject currentState;

        List<GameObject> prevPlayerList = new List<GameObject>();

        List<GameObject> currPlayerList = new List<GameObject>();

        RaceManager raceManager; //used for obtaining general race information about the object's race.

        Vector3 initialStatePos;
        #endregion

        #region Boolean Toggles
        bool isRaceDisabled;

        bool isLeaderboardOpen; //set once the leaderboard has been opened through the lobby.

        bool anyMenuIsOnTheMove;

        bool isProcessingInput;

        bool canBeShown = true; //used to detect if it's valid to show the leaderboard by the race manager.

        bool isRefreshingList;

        bool isUserScrolling; //set while the user scrolls a list, so polling doesn't move the scroll position.

        bool isLeaderboardActive = true; //race hasn't ended yet.

        Coroutine scrollRoutine;
        #endregion


        #region Lifecycle
        void Awake()
        {
            // Every instance starts minimized. setLobbyStateOpen switches straight to the full
            // state.
            currentState = minimizedState;

            minimizedStateExpandButton.OnClick += onMinimizedStateExpandClick;
            semiMinimizedStateExpandButton.OnClick += onSemiStateExpandClick;
            semiMinimizedStateCollapseButton.OnClick += onSemiStateCollapseClick;
            fullyOpenedStateCollapseButton.OnClick += onFullyOpenedStateCollapseClick;
            rankButton.OnClick += onRankClick;
            prizesButton.OnClick += onPrizesClick;
            topThreeButton.OnClick += onTopThreeClick;
            infoButton.OnClick += onInfoClick;
            infoCloseButton.OnClick += onCloseInfoClick;
            fullyCloseButton.OnClick += onFullyCloseLobbyButton;
            minimizedStateRaceEndedButton.OnClick += onRaceEnded;
            disconnectedButton.OnClick += onDisconnectedClick;
            // The screen button closes the board like the close button. It is only active while a
            // lobby-opened board is showing.
            screenButton.OnClick += onFullyCloseLobbyButton;
            screenButton.gameObject.SetActive(false);
        }

        #endregion

        #region OnClick events
        /// <summary>
        /// On manual expand of the leaderboard depending on the current state, picks a different expand animation
        /// </summary>
        public void setLeaderboardInitialState()
        {
            var minimizedStateLocalPosition = minimizedState.transform.localPosition;

            // Shifts the minimized layer right by its width plus 15 without animation. The expand
            // below slides it left by the same amount, so it ends where it started while the semi
            // state slides in.
            minimizedState.transform.localPosition = minimizedStateLocalPosition + new Vector3 (minimizedState.GetComponent<tk2dSprite>().GetBounds().extents.x * 2 + 15.0f, 0f, 0f);

            onMinimizedStateExpandClick();
        }

        /// <summary>
        /// Switches the current state to semiMinimized, Updates visuals and generates a new scrollable area list based on the competitors list
        /// focused on the player row.
        /// </summary>
        void onMinimizedStateExpandClick()
        {
            currentState = semiMinimizedState;
            updateVisualsOnCurrentState();
            generateScrollableArea(true);
            leaderboardLayersExpand(semiMinimizedState, minimizedState, false);
        }

        /// <summary>
        /// Switches the current state to fullyOpened, Updates visuals and generates a new scrollable area list based on the competitors list
        /// focused on the player row.
        /// </summary>
        void onSemiStateExpandClick()
        {
            AnalyticsManager.instance.reportEventWithStandardParameters(A.j.afs(54665), new Dictionary<string, string> { { A.j.afs(54714), A.j.afs(54737) } } );
            currentState = fullyOpenedState;
            updateVisualsOnCurrentState();
            generateScrollableArea(true);
            leaderboardLayersExpand(fullyOpenedState, semiMinimizedState, false);
        }

        /// <summary>
        /// Switches the current state to minimized and marks the current list to be destroyed once the collapse animation is over.
        /// </summary>
        void onSemiStateCollapseClick()
        {
            AnalyticsManager.instance.reportEventWithStandardParameters(A.j.afs(54665), new Dictionary<string, string> { { A.j.afs(54714), A.j.afs(54758) } } );
            // The minimized state shows no list, so the current rows are handed over for
            // destruction when the slide ends and no new rows are built.
            prevPlayerList = currPlayerList;
            currentState = minimizedState;
            leaderboardLayersExpand(minimizedState, semiMinimizedState, true);
        }

        /// <summary>
        /// Switches the current state to semimimized updates visuals and generates a new scrollable area list based on the competitors list while also making sure to 
        /// refocus the scroll on the player row.
        /// </summary>
        void onFullyOpenedStateCollapseClick()
        {
            currentState = semiMinimizedState;
            updateVisualsOnCurrentState();
            generateScrollableArea(true);
            leaderboardLayersExpand(semiMinimizedState, fullyOpenedState, true);
        }

        /// <summary>
        /// On click to x button in full state, slides the fully opened state out of the screen.
        /// </summary>
        void onFullyCloseLobbyButton()
        {
            if (canBeShown)
            {
                screenButton.gameObject.SetActive(false);
                // The flag stays set until the slide ends. The race-end routine waits on it before
                // destroying this object.
                anyMenuIsOnTheMove = true;
                // canBeShown blocks another close or open until the slide ends. isProcessingInput
                // is cleared so that the next setLobbyStateOpen opens the board again.
                canBeShown = false;
                isProcessingInput = false;
                GoTween tween = fullyOpenedState.transform.localPositionTo(0.25f, new Vector3(-(fullyOpenedState.GetComponent<tk2dSprite>().GetBounds().extents.x * 2) - 15.0f, 0f, 0f), true);
                tween.setOnCompleteHandler(tweenRef =>
                    {
                        destroyPreviousList();
                        onCloseInfoClick();

                        canBeShown = true;
                        anyMenuIsOnTheMove = false;
                    });
                Go.addTween(tween);                                   
            }
        }

        /// <summary>
        /// On layer expand to certain state, uses either expand animation for all situations or expand and closing animation
        /// for expanding to a states that require turning of of now hidden scrollable areas
        /// </summary>
        /// <param name="layerToSWitchTo">the state that will be shown after the animation is over</param>
        /// <param name="layerToSwitchFrom">the starting state and thus the animation state that will expand layerToSwitchTo view over it.</param>
        /// <param name="shouldCollapse">a flag indicating if the expand animation should be a mix of expand and collapse animation.</param>
        void leaderboardLayersExpand(GameObject layerToSWitchTo, GameObject layerToSwitchFrom, bool shouldCollapse)
        {
            anyMenuIsOnTheMove = true;
            // Both moves are relative, since the last argument is true. The incoming layer moves
            // right and the outgoing one moves left, each by its own width plus 15. A sprite with
            // extents.x of 100 moves 215 units.
            GoTween openedElement = layerToSWitchTo.transform.localPositionTo(0.25f, new Vector3(layerToSWitchTo.GetComponent<tk2dSprite>().GetBounds().extents.x * 2 + 15.0f, 0f, 0f), true);
            GoTween openingElement = layerToSwitchFrom.transform.localPositionTo(0.25f,
                                                                                        new Vector3(-(layerToSwitchFrom.GetComponent<tk2dSprite>().GetBounds().extents.x * 2) - 15.0f, 0f, 0f), true);
            openingElement.setOnCompleteHandler(tweenRef =>
                {
                    // Every transition except minimized to semi destroys prevPlayerList once the
                    // outgoing layer is off screen, so the old rows stay visible while it slides.
                    if ((layerToSWitchTo.Equals(semiMinimizedState) && layerToSwitchFrom.Equals(fullyOpenedState)) || 
                        (layerToSWitchTo.Equals(fullyOpenedState) && layerToSwitchFrom.Equals(semiMinimizedState)) ||
                        (layerToSWitchTo.Equals(minimizedState) && layerToSwitchFrom.Equals(semiMinimizedState)) ||
                        (layerToSWitchTo.Equals(minimizedState) && layerToSwitchFrom.Equals(fullyOpenedState)))
                    {
                        destroyPreviousList();
                    }

                    onCloseInfoClick();
                    // The flag clears when the outgoing slide ends. In the chained case the
                    // incoming slide is still playing at that point.
                    anyMenuIsOnTheMove = false;
                });

            // With collapse, the outgoing layer slides out first and the incoming one follows.
            // Otherwise both slide at the same time.
            if (shouldCollapse)
            {
                var chain = new GoTweenChain()
                 .append(openingElement)
                 .append(openedElement);

                chain.play();

            }else
            {
                Go.addTween(openingElement);
                Go.addTween(openedElement);
            }
        }
        #endregion

        #region Set Methods

        /// <summary>
        /// Sets the race manager
        /// </summary>
        /// <param name="raceManager">object containing all the other race game objects to call methods from.</param>
        public void setRaceManager(RaceManager raceManager)
        {
            this.raceManager = raceManager;
            // Builds the lists right away only when already in the semi or full state. raceManager
            // has to be set before any expand, because list building reads it.
            onRaceInfoPollingSuccess();           
        }
        #endregion


        #region Update Methods
        /// <summary>
        /// update the timer game object
        /// </summary>
        public void updateRaceTimer()
        {
            // Both timers are updated in every state, so each view shows the current time as soon
            // as it slides in.
            semiTimerObjectText.text = raceManager.formattedRaceTime;

            fullTimerObjectText.text = raceManager.formattedRaceTime;
        }

        /// <summary>
        /// When server import says race is disabled, disables further expanda of the lobby.
        /// </summary>
        public void onRaceDisabled()
        {
            if (!isLeaderboardOpen)
            {
                isLeaderboardActive = false;
                minimizedStateExpandButton.gameObject.SetActive(false);
                minimizedStateRaceEndedButton.gameObject.SetActive(true);
            }else
            {
                // In lobby mode the board slides out. The routine below waits for that slide to
                // finish and then destroys the whole object.
                GameObject raceEnded = Instantiate(raceEndedPrefab);
                onFullyCloseLobbyButton();
            }

            Coroutine ranOnExit = StartCoroutine(runOnRaceEndRoutine());
        }

        /// <summary>
        /// on race Ended, shows prefab promoting other races.
        /// </summary>
        void onRaceEnded()
        {
            GameObject raceEnded = Instantiate(raceEndedPrefab);
        }

        /// <summary>
        /// Waits for any running animation, then collapses the leaderboard, or destroys it when it was opened through the lobby.
        /// </summary>
        /// <returns>Null </returns>
        IEnumerator runOnRaceEndRoutine()
        {
            // Checks once per frame until no slide is running, so this collapse doesn't start on
            // top of one in progress.
            while (anyMenuIsOnTheMove)
            {
                yield return new WaitForEndOfFrame();
            }

            if (!isLeaderboardOpen)
            {
                // The old state must be passed as the outgoing layer before currentState is set to
                // minimized.
                if (!currentState.Equals(minimizedState))
                {
                    leaderboardLayersExpand(minimizedState, currentState, true);
                    currentState = minimizedState;
                }
            }
            else
            {
                DestroyImmediate(this.gameObject);
            }

        }

        /// <summary>
        /// on race start enables the object to show by the race manager and allow its expansion
        /// </summary>
        public void onRaceStart()
        {
            isLeaderboardActive = true;
            minimizedStateExpandButton.gameObject.SetActive(true);
            minimizedStateRaceEndedButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// Actions after successfully polled serverd info of a changed race leaderboard state. basically does everyting necessary to creaste the list and calls other methods to update 
        /// dynamic visuals
        /// </summary>
        public void onRaceInfoPollingSuccess()
        {
            // Only the semi and full states show lists. In the minimized state a poll changes
            // nothing, including the top three and prize tabs.
            if(currentState.Equals(semiMinimizedState) || currentState.Equals(fullyOpenedState))
            {
                // For 5 seconds after the last scroll, the rebuild doesn't refocus, so the list
                // isn't pulled away from where the user scrolled.
                if (isUserScrolling)
                {
                    generateScrollableArea(false);
                }else if (isRefreshingList)
                {
                    generateScrollableArea(false);
                }else if (raceManager.playerRankWasUpdated)
                {
                    // The flag is reset first, so the animated refocus happens once per rank
                    // change. The old rows are destroyed at once because no slide follows.
                    raceManager.ResetRankForNetPoll();
                    generateScrollableArea(true, true, true);
                }else
                {
                    generateScrollableArea(false);
                }

                updateVisualsOnCurrentState();
                setTopThreeMenu();
                setPrizeArea();
            }
        }
        #endregion


        #region Helper Methods
        /// <summary>
        /// sting representation to yield a shorthand value in order to conserve UI space
        /// </summary>
        /// <param name="numberToStringify"> long which represents the initial pot which we will be calculating</param>
        /// <returns> sting representation of the shorthanded yield</returns>
        string getStringForNumber(long numberToStringify)
        {
            string numberRep = numberToStringify.ToString();
            // Shortens by digit count, dropping the last 12, 9 or 6 digits and appending the
            // matching suffix string. It truncates and never rounds: 1234567 keeps 1, 9876543210
            // keeps 9, and 12345678901234 keeps 12, each followed by its suffix. Numbers under 7
            // digits are formatted in full.
            if (numberRep.Length >= 13)
            {
                numberRep = numberRep.Remove(numberRep.Length - 12) + A.j.afs(54785);

            }
            else if (numberRep.Length >= 10)
            {
                numberRep = numberRep.Remove(numberRep.Length - 9) + A.j.afs(54788);
            }
            else if (numberRep.Length >= 7)
            {
                numberRep = numberRep.Remove(numberRep.Length - 6) + A.j.afs(54791);
            }else
            {
                numberRep = Tools.getNumericFormatString((float)numberToStringify);
            }

            return numberRep;
        }

        /// <summary>
        /// Just in case removal methods off all events to avoid any bugs with aded events on scene change
        /// </summary>
        void OnDestroy()
        {
            minimizedStateExpandButton.OnClick -= onMinimizedStateExpandClick;
            semiMinimizedStateExpandButton.OnClick -= onSemiStateExpandClick;
            semiMinimizedStateCollapseButton.OnClick -= onSemiStateCollapseClick;
            fullyOpenedStateCollapseButton.OnClick -= onFullyOpenedStateCollapseClick;
            rankButton.OnClick -= onRankClick;
            prizesButton.OnClick -= onPrizesClick;
            topThreeButton.OnClick -= onTopThreeClick;
            infoButton.OnClick -= onInfoClick;
            infoCloseButton.OnClick -= onCloseInfoClick;
            fullyCloseButton.OnClick -= onFullyCloseLobbyButton;
            minimizedStateRaceEndedButton.OnClick -= onRaceEnded;

            // These are shared material assets, so a value set on them would otherwise stay on
            // everything that uses them after this object is gone.
            darkeningMaterial.SetFloat(A.j.afs(54794), 0.0f);

            rendererMat.SetFloat(A.j.afs(54794), 0.0f);

            for (int i = 0; i < textsMaterialsToDarken.Length; i++)
            {
                textsMaterialsToDarken[i].SetFloat(A.j.afs(54794), 0.0f);
            }

            // The refocus tweens target the scroll contents. Killing them stops GoKit from driving
            // transforms that are being destroyed.
            Go.killAllTweensWithTarget(fullStateScrollableContent.transform);
            Go.killAllTweensWithTarget(semiStateScrollableContent.transform);

        }

        /// <summary>
        /// main method. destroys previous scrollable list prefabs
        /// </summary>
        void destroyPreviousList()
        {
            foreach (var player in prevPlayerList)
                Destroy(player);
        }

        /// <summary>
        /// Generates the entire row for the scrollable list.
        /// </summary>
        /// <param name="shouldRefocusBoardOnPlayer">flag indicating if the method should fix the place of the view on the scrollable area to focus on the player</param>
        /// <param name="shouldDestroyList">flag indicating if the previous list should be destroyed right away when refocusing</param>
        /// <param name="shouldTweenFocus">flag indicating if the refocus should be animated from the previous scroll position</param>
        void generateScrollableArea(bool shouldRefocusBoardOnPlayer, bool shouldDestroyList = false, bool shouldTweenFocus = false)
        {
            // The rows shown so far become prevPlayerList. The caller decides when they are
            // destroyed, so they can stay on screen during a slide.
            prevPlayerList = currPlayerList;
            currPlayerList = new List<GameObject>();

            var sorteedLeaderBoard = raceManager.getSortedLeaderBoardDesc();
            int place = 0;
            GameObject leaderboardPlayerPrefabToUse;
            GameObject scrollableContentToUse;
            float fullPadding;
            tk2dUIScrollableArea correctScrollableArea;

            if (currentState.Equals(semiMinimizedState))
            {
                leaderboardPlayerPrefabToUse = leaderboardPlayerPrefabSemi;
                scrollableContentToUse = semiStateScrollableContent;
                fullPadding = PLAYER_PADDING;
                correctScrollableArea = semiStateScrollableArea;
            }
            else
            {
                leaderboardPlayerPrefabToUse = leaderboardPlayerPrefabFull;
                scrollableContentToUse = fullStateScrollableContent;
                fullPadding = PLAYER_FULL_PADDING;
                correctScrollableArea = fullStateScrollableArea;
            }

            var previousContentPosition = scrollableContentToUse.transform.localPosition;

            for (int i = 0; i < sorteedLeaderBoard.Count; i++)
            {

                if (sorteedLeaderBoard[i].isThisTheActualPlayer)
                {
                    // place is the player's 1-based rank, or stays 0 when the player isn't in the
                    // list.
                    place = i + 1;

                }


                GameObject leader = Instantiate(leaderboardPlayerPrefabToUse);
                currPlayerList.Add(leader);

                leader.transform.parent = scrollableContentToUse.transform;
                // The padding is negative, so each row sits below the previous one: 115 units
                // apart in the semi state and 80 in the full state.
                leader.transform.localPosition = new Vector3(0, i * fullPadding, 0);

                LeaderboardPlayerScript playerScript = leader.GetComponent<LeaderboardPlayerScript>();


                if (i < 3)
                {
                    // Rows 1 to 3 get a ranked frame sprite whose name ends in the rank digit.
                    playerScript.frame.SetSprite(A.j.afs(49678) + (i + 1).ToString());
                }else
                {
                    if (sorteedLeaderBoard[i].isThisTheActualPlayer)
                    {
                        playerScript.frame.SetSprite(A.j.afs(54815));
                    }
                }

                playerScript.rank.text = (i + 1).ToString();


                playerScript.score.text = getStringForNumber(sorteedLeaderBoard[i].playerScore);

                if (currentState.Equals(fullyOpenedState))
                {
                    if (sorteedLeaderBoard[i].isThisTheActualPlayer)
                    {
                        playerScript.name.text = A.j.afs(54840);
                        playerScript.background.SetSprite(A.j.afs(54845));
                    }
                    else
                    {
                        playerScript.name.text = sorteedLeaderBoard[i].playerName;
                    }
                }
                else if (currentState.Equals(semiMinimizedState))
                {
                    if (sorteedLeaderBoard[i].isThisTheActualPlayer)
                    {
                        playerScript.background.SetSprite(A.j.afs(54884));
                    }
                }

                if (raceManager.IDToSpriteDict.ContainsKey(sorteedLeaderBoard[i].playerID))
                {
                    Sprite playerPic = raceManager.IDToSpriteDict[sorteedLeaderBoard[i].playerID].currentSprite;
                    Sprite playerCountry = raceManager.IDToSpriteDict[sorteedLeaderBoard[i].playerID].countrySprite;

                    // null check redundant since we always put sprite in the dictionary with preset sprite. Happend though so double check is ok
                    if (playerPic != null) playerScript.playerPicture.sprite = playerPic;
                    else playerScript.playerPicture.sprite = searchingForPlayerSprite;

                    if (playerCountry != null)
                    {
                        if (playerScript.countryFlag != null)
                        {
                            playerScript.countryFlag.sprite = playerCountry;

                        }
                    }
                }else
                {
                    playerScript.playerPicture.sprite = searchingForPlayerSprite;
                }

                // Rows below the top three have their picture moved 4 left and 0.5 down. Each row
                // is a fresh instance, so the shift is applied once.
                if (i >= 3)
                {
                    Vector3 picLocalPos = playerScript.playerPicture.transform.localPosition;
                    playerScript.playerPicture.transform.localPosition = new Vector3(picLocalPos.x - 4, picLocalPos.y - 0.5f, picLocalPos.z);
                }
            }

            // With fewer than three competitors, placeholder rows fill the list up to rank 3. They
            // use the same placeholder strings as setTopThreeMenu.
            if (sorteedLeaderBoard.Count < 3)
            {
                for (int i = sorteedLeaderBoard.Count; i < 3; i++)
                {
                    GameObject leader = Instantiate(leaderboardPlayerPrefabToUse);
                    currPlayerList.Add(leader);
                    leader.transform.parent = scrollableContentToUse.transform;
                    leader.transform.localPosition = new Vector3(0, i * fullPadding, 0);


                    LeaderboardPlayerScript playerScript = leader.GetComponent<LeaderboardPlayerScript>();

                    playerScript.frame.SetSprite(A.j.afs(49678) + (i + 1).ToString());


                    playerScript.rank.text = (i + 1).ToString();

                    playerScript.score.text = A.j.afs(54911);

                    if (currentState.Equals(fullyOpenedState))
                    {
                        playerScript.name.text = A.j.afs(54922);
                    }

                    playerScript.playerPicture.sprite = searchingForPlayerSprite;
                }
            }

            float scrollLength;

            if (sorteedLeaderBoard.Count <= 1)
            {
                scrollLength = 2;
            } else
            {
                scrollLength = sorteedLeaderBoard.Count;
            }

            // Content length is the row count minus the 2.38 rows that fit in view, times the row
            // spacing, made positive by Abs. For 10 competitors in the full state: (10 - 2.38) *
            // -80 = -609.6, so 609.6. With fewer than two competitors the count is taken as two,
            // giving (2 - 2.38) * 80 = 30.4 in the full state. Placeholder rows added above are
            // not counted.
            correctScrollableArea.ContentLength = (float)System.Math.Abs((scrollLength - FULL_SCROLLABLE_CONTENT_HEIGHT) * fullPadding);

            if (shouldRefocusBoardOnPlayer)
            {
                // Puts the content back where it was before this rebuild, so the animated refocus
                // starts from the position the user last saw.
                if (shouldTweenFocus)
                {
                    scrollableContentToUse.transform.localPosition = previousContentPosition;
                }

                GoTween refocusOnPlayer = null;
                var currentObstacleLayerPos = Vector3.zero;

                if (sorteedLeaderBoard.Count <= 3 )
                {
                    if (sorteedLeaderBoard.Count >= 1)
                    {
                        if (shouldTweenFocus)
                        {
                            refocusOnPlayer = scrollableContentToUse.transform.localPositionTo(0.2f, Vector3.zero);
                        }
                        else
                        {
                            scrollableContentToUse.transform.localPosition = Vector3.zero;
                        }
                    }

                }
            
                else if (place > 2 && place != sorteedLeaderBoard.Count)
                {
                    if (shouldTweenFocus)
                    {
                        refocusOnPlayer = scrollableContentToUse.transform.localPositionTo(0.2f, new Vector3(0f, (place - 2) * -fullPadding, 0f));
                    }
                    else
                    {
                        scrollableContentToUse.transform.localPosition = new Vector3(0f, (place - 2) * -fullPadding, 0f);
                    }
                }
                else if (place == sorteedLeaderBoard.Count)
                {
                    if(sorteedLeaderBoard.Count >= 2)
                    {
                        if (shouldTweenFocus)
                        {
                            refocusOnPlayer = scrollableContentToUse.transform.localPositionTo(0.2f, new Vector3(0f, (place - 3) * -fullPadding, 0f));
                        }
                        else
                        {
                            scrollableContentToUse.transform.localPosition = new Vector3(0f, (place - 3) * -fullPadding, 0f);
                        }
                    }
                }

                if (shouldTweenFocus && refocusOnPlayer != null) Go.addTween(refocusOnPlayer);

                // Only the rank-change poll asks for destruction here. The other refocusing
                // callers leave prevPlayerList for the slide's completion handler in
                // leaderboardLayersExpand.
                if (shouldDestroyList)
                {
                    destroyPreviousList();
                }
            }
            else
            {
                // Without refocus the old rows are always destroyed at once. isRefreshingList, set
                // when the lobby opens the board, makes one rebuild jump to the player's row
                // without animation and then clears. Otherwise the previous scroll position is
                // restored, so polling doesn't move what the user is looking at.
                if (isRefreshingList)
                {
                    if (sorteedLeaderBoard.Count <= 3 && sorteedLeaderBoard.Count >= 1)
                    {
                        scrollableContentToUse.transform.localPosition = Vector3.zero;
                    }
                    else if (place > 2 && place != sorteedLeaderBoard.Count)
                    {
                        scrollableContentToUse.transform.localPosition = new Vector3(0f, (place - 2) * -fullPadding, 0f);
                    }
                    else if (place == sorteedLeaderBoard.Count)
                    {
                        if (sorteedLeaderBoard.Count >= 2)
                        {
                            scrollableContentToUse.transform.localPosition = new Vector3(0f, (place - 3) * -fullPadding, 0f);
                        }
                    }

                    isRefreshingList = false;
                }
                else
                {
                    scrollableContentToUse.transform.localPosition = previousContentPosition;
                }
                
                destroyPreviousList();
            }
        }

        /// <summary>
        /// main update method. Updates all the relevant text objects details according to the latest polled info from the server.
        /// </summary>
        void updateVisualsOnCurrentState()
        {
            // Any state other than semi takes the full branch, including minimized. The semi view
            // shortens the prize pool with getStringForNumber, while the full view prints it in
            // full.
            if (currentState.Equals(semiMinimizedState))
            {
                semiMinimizedPrizePoolText.text = getStringForNumber(raceManager.prizePool);
                semiDynamicTitle.text = raceManager.raceTitle;
            }
            else
            {
                minBetText.text = Tools.getNumericFormatString(raceManager.minimalRaceBet);
                maxBetText.text = Tools.getNumericFormatString(raceManager.maximalRaceBet);

                fullDescription.text = raceManager.raceDescription;
                fullDynamicTitle.text = raceManager.raceTitle;
                fullPrizePoolText.text = Tools.getNumericFormatString(raceManager.prizePool);
            }
        }

        /// <summary>
        /// updates the info objects in the added tabs in the fullyOpened state
        /// </summary>
        void setTopThreeMenu()
        {
            var leaderboard = raceManager.getSortedLeaderBoardDesc();

            for (int i = 0; i < 3; i++)
            {
                // topThreePlayers needs at least three entries.
                LeaderboardPlayerScript scriptToSet = topThreePlayers[i].GetComponent<LeaderboardPlayerScript>();
                // Ranks with no competitor get the same placeholder strings as the padding rows in
                // generateScrollableArea. The player's own name uses the same string as the
                // player's row in the full list.
                if (leaderboard.Count > i)
                {
                    if (leaderboard[i].isThisTheActualPlayer)
                    {
                        scriptToSet.name.text = A.j.afs(54840);
                    }
                    else
                    {
                        scriptToSet.name.text = leaderboard[i].playerName;
                    }

                    scriptToSet.score.text = getStringForNumber(leaderboard[i].playerScore);

                    if (raceManager.IDToSpriteDict.ContainsKey(leaderboard[i].playerID))
                    {
                        Sprite playerPic = raceManager.IDToSpriteDict[leaderboard[i].playerID].currentSprite;
                        Sprite playerCountry = raceManager.IDToSpriteDict[leaderboard[i].playerID].countrySprite;

                        // null check  all the way just in case
                        if (playerPic != null) scriptToSet.playerPicture.sprite = playerPic;
                        else scriptToSet.playerPicture.sprite = searchingForPlayerSprite;

                        if (playerCountry != null)
                            if (scriptToSet.countryFlag != null)
                                scriptToSet.countryFlag.sprite = playerCountry;
                    }
                    else
                    {
                        scriptToSet.playerPicture.sprite = searchingForPlayerSprite;
                    }
                }
                else
                {
                    scriptToSet.name.text = A.j.afs(54922);
                    scriptToSet.score.text = A.j.afs(54911);
                    scriptToSet.playerPicture.sprite = searchingForPlayerSprite;
                }
            }
        }

        /// <summary>
        /// updates the info objects in the added tabs in the fullyOpened state
        /// </summary>
        void setPrizeArea()
        {
            // prizeAreaRankings needs at least as many entries as prizesArray. Labels past its
            // length keep their old text.
            for (int i = 0; i < raceManager.prizesArray.Length; i++)
            {
                prizeAreaRankings[i].text = getStringForNumber(raceManager.prizesArray[i]);
            }
        }

        //methods added to increase the amount of buttons in full state and give additional information.
        /// <summary>
        /// set rank area on rank button clicked
        /// </summary>
        void onRankClick()
        {
            AnalyticsManager.instance.reportEventWithStandardParameters(A.j.afs(54665), new Dictionary<string, string> { { A.j.afs(54714), A.j.afs(54941) } });
            // Exactly one of the three tabs is shown. Its own button is disabled and the other two
            // are enabled.
            Tools.disableButton(rankButton, A.j.afs(54964));  
            Tools.enableButton(prizesButton, A.j.afs(54995));   
            Tools.enableButton(topThreeButton, A.j.afs(55028));
            topThreeArea.SetActive(false);
            prizeArea.SetActive(false);
            fullStateScrollableArea.gameObject.SetActive(true);
        }

        /// <summary>
        /// set prizes area on prizes button clicked
        /// </summary>
        void onPrizesClick()
        {
            AnalyticsManager.instance.reportEventWithStandardParameters(A.j.afs(54665), new Dictionary<string, string> { { A.j.afs(54714), A.j.afs(55065) } });
            Tools.disableButton(prizesButton, A.j.afs(55090));
            Tools.enableButton(rankButton, A.j.afs(55125));
            Tools.enableButton(topThreeButton, A.j.afs(55028));
            fullStateScrollableArea.gameObject.SetActive(false);
            topThreeArea.SetActive(false);
            // Refreshed just before showing, so the tab matches the last poll.
            setPrizeArea();
            prizeArea.SetActive(true);
        }

        /// <summary>
        /// set top three area on top three button clicked
        /// </summary>
        void onTopThreeClick()
        {
            AnalyticsManager.instance.reportEventWithStandardParameters(A.j.afs(54665), new Dictionary<string, string> { { A.j.afs(54714), A.j.afs(55154) } });
            Tools.disableButton(topThreeButton, A.j.afs(55185));
            Tools.enableButton(rankButton, A.j.afs(55125));
            Tools.enableButton(prizesButton, A.j.afs(54995));
            // Refreshed just before showing, so the tab matches the last poll.
            setTopThreeMenu();
            fullStateScrollableArea.gameObject.SetActive(false);
            prizeArea.SetActive(false);
            topThreeArea.SetActive(true);
        }

        /// <summary>
        /// set leaderboard information area on info button clicked
        /// </summary>
        void onInfoClick()
        {
            AnalyticsManager.instance.reportEventWithStandardParameters(A.j.afs(54665), new Dictionary<string, string> { { A.j.afs(54714), A.j.afs(55224) } });
            infoScreen.SetActive(true);
        }

        /// <summary>
        /// set leaderboard information area off close button clicked
        /// </summary>
        void onCloseInfoClick()
        {
            infoScreen.SetActive(false);
        }

        #endregion

        #region BetEligibilityBoundingBox
        /// <summary>
        /// on user clicking spin button on machine, collapses the fully opened leaderboard.
        /// </summary>
        public void onSpinPressed()
        {
            Coroutine runCheck = StartCoroutine(spinPressedRoutine());
        }

        /// <summary>
        /// waits for any running animation, then collapses the fully opened state to the semi minimized one.
        /// </summary>
        /// <returns>Null /</returns>
        IEnumerator spinPressedRoutine()
        {
            while (anyMenuIsOnTheMove){
                yield return new WaitForEndOfFrame();
            }

            // Only the full state collapses on spin. The semi and minimized states stay as they
            // are.
            if (currentState.Equals(fullyOpenedState))
            {
                onFullyOpenedStateCollapseClick();
            }
        }

        /// <summary>
        /// darkens the leaderboard and shows the out of bet range tooltip.
        /// </summary>
        public void showPlayerOutOfBetRange()
        {
            // isLeaderboardActive is false once the race has ended outside the lobby, so bet range
            // changes are then ignored.
            if (isLeaderboardActive)
            {
                // Sets the same material property to 1 on every listed material.
                // showPlayerInBetRange and OnDestroy set it back to 0.
                darkeningMaterial.SetFloat(A.j.afs(54794), 1.0f);

                rendererMat.SetFloat(A.j.afs(54794), 1.0f);

                for (int i = 0; i < textsMaterialsToDarken.Length; i++)
                {
                    textsMaterialsToDarken[i].SetFloat(A.j.afs(54794), 1.0f);
                }
                bool isOut = bettingRangeObject.GetComponent<tk2dSprite>().SetSprite(A.j.afs(55259));
                runBetEligibilityTween();
                if (bettingOutRangeSound != null)
                {
                    SoundManager.sharedManager().playEffect(bettingOutRangeSound);
                }
            }
        }

        /// <summary>
        /// removes the darkening of the leaderboard and shows the in bet range tooltip.
        /// </summary>
        public void showPlayerInBetRange()
        {
            if (isLeaderboardActive)
            {
                darkeningMaterial.SetFloat(A.j.afs(54794), 0f);

                rendererMat.SetFloat(A.j.afs(54794), 0f);

                for (int i = 0; i < textsMaterialsToDarken.Length; i++)
                {
                    textsMaterialsToDarken[i].SetFloat(A.j.afs(54794), 0f);
                }
                bool isIn = bettingRangeObject.GetComponent<tk2dSprite>().SetSprite(A.j.afs(55292));
                runBetEligibilityTween();
                if (bettingInRangeSound != null)
                {
                    SoundManager.sharedManager().playEffect(bettingInRangeSound);
                }
            }
        }


        public void grayOutLeaderboardOnMachineEnter()
        {
            // The same darkening as out of bet range, but without the tooltip or sound.
            if (isLeaderboardActive)
            {
                darkeningMaterial.SetFloat(A.j.afs(54794), 1.0f);

                rendererMat.SetFloat(A.j.afs(54794), 1.0f);

                for (int i = 0; i < textsMaterialsToDarken.Length; i++)
                {
                    textsMaterialsToDarken[i].SetFloat(A.j.afs(54794), 1.0f);
                }
            }
        }

        /// <summary>
        /// Runs a procedural tween on the betRangeObject to easily represent if the rate is valid or not invalid
        /// </summary>
        void runBetEligibilityTween()
        {
            // The tooltip only shows in the semi and full states.
            if (currentState.Equals(minimizedState))
            {
                return;
            }

            var obst = bettingRangeObject.GetComponent<tk2dSprite>();

            // Kills any running fade on the tooltip, so a new signal restarts it: 0.3 s fade in, 3
            // s hold and 0.3 s fade out, 3.6 s in all.
            Go.killAllTweensWithTarget(obst);

            GoTweenChain showToolTipAndAwaitHide = new GoTweenChain();
            GoTween fadeIn = obst.Fade(0.3f, 1.0f);
            GoTween fadeOut = obst.Fade(0.3f, 0.0f);
            GoTweenChain fadeInAndOut = showToolTipAndAwaitHide.append(fadeIn).appendDelay(3f).append(fadeOut);
            showToolTipAndAwaitHide.play();
            return;
           
        }


        /// <summary>
        /// assigns the bet range object's position according to the bet label
        /// </summary>
        /// <param name="betLabelPosition">the value to attach the objects X value</param>
        public void setBetLabelPositionForBetEligibilityTooltip(Vector3 betLabelPosition)
        {
            // Sets the world position 20 units above the bet label, with z fixed at 0.
            bettingRangeObject.transform.position = new Vector3(betLabelPosition.x, betLabelPosition.y + 20.0f, 0f);
        }

        #endregion

        #region DynamicStateChange
        /// <summary>
        /// public wrapper for on fully open button clicked. (to avoid collider bugs if using the original onFullyOpened directly.)
        /// </summary>
        public void setLobbyStateOpen()
        {
            isLeaderboardOpen = true;

            // In lobby mode the close button takes the place of the collapse button.
            if (!fullyCloseButton.gameObject.activeSelf)
            {
                fullyCloseButton.gameObject.SetActive(true);
                fullyOpenedStateCollapseButton.gameObject.SetActive(false);   
            }

            if (canBeShown)
            {

                // Inside the guard, calls alternate: the first opens the board and the next closes
                // it through onFullyCloseLobbyButton. Calls made during a slide change nothing
                // here, because canBeShown stays false until the slide ends.
                if (!isProcessingInput)
                {
                    isProcessingInput = true;
                    screenButton.gameObject.SetActive(true);
                    // Makes the next poll's rebuild jump straight to the player's row; see
                    // generateScrollableArea.
                    isRefreshingList = true;
                }else
                {
                    isProcessingInput = false;
                    onFullyCloseLobbyButton();
                    return;
                }
               

                anyMenuIsOnTheMove = true;
                canBeShown = false;

                currentState = fullyOpenedState;

                fullyOpenedStateCollapseButton.gameObject.SetActive(false);
                fullyCloseButton.gameObject.SetActive(true);

                // Slides in over 0.5 s, twice as long as the 0.25 s slide out.
                GoTween tween = fullyOpenedState.transform.localPositionTo(0.5f, new Vector3(fullyOpenedState.GetComponent<tk2dSprite>().GetBounds().extents.x * 2 + 15.0f, 0f, 0f), true);
                tween.setOnCompleteHandler(tweenRef =>
                   {
                       canBeShown = true;
                       anyMenuIsOnTheMove = false;
                   });

                Go.addTween(tween);
            }          
        }

        /// <summary>
        /// Closes the lobby leaderboard with the disconnect prefab, or collapses the leaderboard and shows the disconnected state.
        /// </summary>
        public void handleMidRaceDisconnect()
        {
            if (isLeaderboardOpen)
            {
                // In lobby mode, only a board that is currently shown gets closed, and the
                // no-connection prefab appears.
                if (isProcessingInput)
                {
                    isProcessingInput = false;

                    GameObject disconnected = Instantiate(noConnectionPrefab);
                    onFullyCloseLobbyButton();
                }
            }else
            {
                // Outside the lobby, an expanded board collapses once running slides end. The
                // minimized view then hides both the expand and race-ended buttons and shows only
                // the disconnected button.
                if (!currentState.Equals(minimizedState))
                {
                    Coroutine disconnect = StartCoroutine(disconnectRoutine());
                }

                minimizedStateExpandButton.gameObject.SetActive(false);
                minimizedStateRaceEndedButton.gameObject.SetActive(false);
                bool isDisconnected = minimizedState.GetComponent<tk2dSprite>().SetSprite(A.j.afs(55317));
                disconnectedButton.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Waits for any running animation, then collapses the leaderboard to its minimized state.
        /// </summary>
        /// <returns>null </returns>
        IEnumerator disconnectRoutine()
        {
            while (anyMenuIsOnTheMove)
            {
                yield return new WaitForEndOfFrame();
            }

            // The old state is passed before currentState becomes minimized, as in the race-end
            // collapse.
            leaderboardLayersExpand(minimizedState, currentState, true);

            currentState = minimizedState;
        }

        /// <summary>
        /// Initiates when pressing the disconnect object after it's been handled on spin. or on Dissmiss text
        /// </summary>
        void onDisconnectedClick()
        {
           GameObject disconnected = Instantiate(noConnectionPrefab);
        }

        /// <summary>
        /// enables the back aspect of the leaderboard (collapse or disable) after disconnect if the leaderboard has been once again showing.
        /// </summary>
        public void runConnectedBack()
        {

            disconnectedButton.gameObject.SetActive(false);
            bool isConnected = minimizedState.GetComponent<tk2dSprite>().SetSprite(A.j.afs(55364));
            // Which button comes back follows raceManager.isRaceEnabled, since the race may have
            // ended during the disconnect.
            if (raceManager.isRaceEnabled)
            {
                minimizedStateExpandButton.gameObject.SetActive(true);
            }
            else
            {
                minimizedStateRaceEndedButton.gameObject.SetActive(true);
            }
        }
        #endregion

        /// <summary>
        /// returns whether the leaderboard is in its minimized state
        /// </summary>
        /// <returns></returns>
        public bool isCurrentStateMinimized()
        {
            return currentState.Equals(minimizedState);
        }


        #region ScrollableAreaTweening
        /// <summary>
        /// keeps the scrolling flag set for 5 seconds after the last scroll
        /// </summary>
        /// <returns>null </returns>
        IEnumerator countScrollDelay()
        {
            isUserScrolling = true;
             yield return new WaitForSeconds(5f);
             isUserScrolling = false;

            yield break;
        }

        /// <summary>
        /// starts a scrollable show refresh method and resets the coroutine for stopping the overall refresh procedural tween step to avoid doing
        /// proccess withut showing whole event.
        /// </summary>
        public void onScrollableAreaScroll()
        {
            if (scrollRoutine != null)
            {
                // The earlier wait must be stopped. Otherwise it would clear isUserScrolling 5
                // seconds after the first scroll instead of the last.
                StopCoroutine(scrollRoutine);
            }

            scrollRoutine = StartCoroutine(countScrollDelay());
        }

        #endregion
    }

}
