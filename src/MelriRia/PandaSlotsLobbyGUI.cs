/*
 * Runs the lobby screen of a slots game. It wires buttons, swipe gestures and page arrows to small
 * handlers that forward to inherited On... calls. It also receives state pushes (balances, level,
 * lock state, downloads, competition, jackpot) and fans them out to the matching machine buttons.
 * Awake gathers the text components and restores the page and featured machine from a persistent
 * host object. It then builds _machineButtonsByName, the name-to-buttons map that most update
 * methods look up. Start hides every page, shows the restored one and subscribes to input, so
 * Awake must run first. Paging slides one container by 1200 units with a Go tween, tracked by
 * _currentPage and animationInProgress.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia {
    /// <summary>
    /// Each private lower-case handler below is subscribed to one button or swipe event and only
    /// forwards to the matching inherited On... call, so subscriptions can be removed by method
    /// reference in OnDestroy.
    /// </summary>
    public class PandaSlotsLobbyGUI : AbstractLobbyGUI,IRaceLobbyGUI {

        private const float COIN_SPAWN_GAP_DURATION = 30f;

        public GameObject bottomBarObject;

        public tk2dUIItem openStoreButton;
        public tk2dUIItem openPremiumStoreButton;

        //Balance
        public GameObject balanceTextObject;
        private ITextComponent _balanceTextComponent;
        /// <summary>
        /// Built in Awake around _balanceTextComponent; setBalance, setBalanceImmediate and the
        /// timed overload all write through it rather than to the label.
        /// </summary>
        private MelriRia.GUI.GUIBalanceComponent _GUIBalanceComponent;

        //Premium Balance
        public GameObject premiumBalanceTextObject;
        private ITextComponent _premiumBalanceTextComponent;
        private MelriRia.GUI.GUIBalanceComponent _GUIPremiumBalanceComponent;

        //The level bar
        public tk2dUIProgressBar levelProgress;
        public GameObject levelLabelObject;
        private ITextComponent _levelLabelComponent;
        public GameObject levelProgressLabelObject;
        private ITextComponent _levelProgressStringComponent;
        /// <summary>
        /// Built in Awake from the progress bar and the two level labels; setLevel and
        /// setLevelProgress update it.
        /// </summary>
        private MelriRia.GUI.GUILevelComponent _guiLevelComponent;

        //Collect
        public PandaSlotsLobbyCollectButton collectButton;

        //Misc info buttons
        public tk2dUIItem settingsButton;
        public tk2dUIItem moreGamesButton;
        public tk2dSprite moreGamesSprite;

        //The parent of all machine buttons
        public GameObject PandaSlotsLobbyMachineButtonsHost;

        //Download Failed Popup Prefab
        public GameObject _downloadFailedPopupPrefab;

        public GameObject coinToShootPrefab;

        public tk2dUIItem _nextPageButton;
        public tk2dUIItem _prevPageButton;
        public GameObject m_FeaturedMachine;
        /// <summary>
        /// Taken from the featured machine's sprite in Awake; sprite ids are looked up in it by the
        /// "&lt;machine name&gt;_Image" naming used throughout this class.
        /// </summary>
        private tk2dSpriteCollectionData _spriteCollectionData;

        public tk2dUIItem moreSlots;

        /// <summary>
        /// Indexed in parallel with m_Pages: index i shows which page is current, and paging turns
        /// exactly one indicator on and the previous one off.
        /// </summary>
        public GameObject[] m_PageIndicator;
        public GameObject[] m_Pages;
        /// <summary>
        /// Parent of all pages; the paging tweens move this container, not the individual pages.
        /// </summary>
        public GameObject m_AllPages;

        public GameObject fbConnectButtonObject;
        public GameObject coinStoreCollectIndication;
        /// <summary>
        /// Copied into the persistent data in Awake and used by setFeaturedMachineByName when no
        /// featured machine has been saved in preferences.
        /// </summary>
        public string m_defaultFeaturedMachine;

        //Stage in-out animation controller
        private ILobbyInOutAnimationController _inOutAnimationController;

        //Lobby persistent data
        private PandaSlotsLobbyPersistentData _persistentData;

        //All machine buttons
        private PandaSlotsLobbyMachineButton[] _machineButtons;

        //Dictionary machine_name -> macine_buttons_list
        private Dictionary<string, List<PandaSlotsLobbyMachineButton>> _machineButtonsByName = new Dictionary<string, List<PandaSlotsLobbyMachineButton>>();

        /// <summary>
        /// Restored from persistent data in Awake, changed only in the paging completion handlers,
        /// and written back when a machine is pressed.
        /// </summary>
        private int _currentPage;
        private int pageCount;

        /// <summary>
        /// Set when a page slide starts and cleared in its completion handler; a press while it is
        /// set finishes the running tween before starting the next slide.
        /// </summary>
        private bool animationInProgress;

        //The sprite object inside the open store button
        private GameObject _openStoreSpriteObject;

        /// <summary>
        /// Holds the last effect made by showBonusCollectIndiciation so
        /// destroyBonusCollectIndiciation can fade it; a second show replaces the reference.
        /// </summary>
        private GameObject _currentParticleEffect;

        /// <summary>
        /// The last page slide tween; onMachineButtonPress and repeated page presses complete it.
        /// </summary>
        private GoTween _currentTween;

        public GoEaseType m_SwipeEypeType;

        public float SWIPE_ANIMATION_DURATION;

        //We can tell our GUI to show a special indication for competition - this way evey one will see it!!
        private List<GameObject> _competitionIndcatorsList = new List<GameObject>();

        public GameObject competitionInfoButtonObject;

        [SerializeField]
        private SwipeAnimationComponent m_PandaRaceMachineContainer;

        [SerializeField]
        private PandaSlotsLobbyMachineButton m_PandaRaceFeaturedMachinePrefab;

        [SerializeField]
        private GameObject m_pandaRaceNotActivePrefab;

        [SerializeField]
        private GameObject m_pandaRaceNoInternetConnection;

        private tk2dUIItem _competitionInfoButtonItem;
        private ITextComponent _competitionMachineTimeComponent;
        private tk2dSprite _featuredMachineSprite;

        //The special featured machine
        private PandaSlotsLobbyMachineButton _featuredMachineButton;

        /// <summary>
        /// Multicast delegate that collects onGoldenJackpotChanged from every button with
        /// progressive jackpots; SetGoldJackpotText invokes it once for all of them.
        /// </summary>
        private Action<long> goldenJackpotChangedListener;

        private GameObject _raceLeaderboard;


        public GameObject raceLeaderboard
        {
            get
            {
                return _raceLeaderboard;
            }
            set
            {
              _raceLeaderboard = value;
            }
        }

        void Awake() {

            // The featured button is taken before the map is built. Its machineName is then
            // overwritten with the persisted featured machine.
            _featuredMachineButton = m_FeaturedMachine.GetComponentInChildren<PandaSlotsLobbyMachineButton>();

            //Get the label component
            _balanceTextComponent = (ITextComponent) balanceTextObject.GetComponent(typeof(ITextComponent));
            _premiumBalanceTextComponent = (ITextComponent)premiumBalanceTextObject.GetComponent(typeof(ITextComponent));
            _levelProgressStringComponent = (ITextComponent) levelProgressLabelObject.GetComponent(typeof(ITextComponent));
            _levelLabelComponent = (ITextComponent) levelLabelObject.GetComponent(typeof(ITextComponent));
            _competitionMachineTimeComponent = competitionInfoButtonObject.GetComponentInChildren<ITextComponent>();
            _competitionInfoButtonItem = competitionInfoButtonObject.GetComponentInChildren<tk2dUIItem>();

            _GUIBalanceComponent = MelriRia.GUI.GUIBalanceComponent.Create(_balanceTextComponent,gameObject);
            _GUIPremiumBalanceComponent = MelriRia.GUI.GUIBalanceComponent.Create(_premiumBalanceTextComponent, gameObject);
            _guiLevelComponent = new MelriRia.GUI.GUILevelComponent(levelProgress,_levelLabelComponent,_levelProgressStringComponent);

            //Get the game object holding the persistan data
            GameObject persistentDataHost = GameObject.Find("PandaSlotsLobbyPersistentData");
            if (persistentDataHost == null) {
                //Creat it
                persistentDataHost = new GameObject("PandaSlotsLobbyPersistentData");
                persistentDataHost.AddComponent<PandaSlotsLobbyPersistentData>();
            }

            _persistentData = persistentDataHost.GetComponent<PandaSlotsLobbyPersistentData>();

            // Stored before any setFeaturedMachineByName call so the default is available on the
            // path with no saved preference.
            _persistentData.defaultFeaturedMachine = m_defaultFeaturedMachine;

            //Set the current page for what we got from persistent data
            _currentPage = _persistentData.m_currentPage;
            _featuredMachineButton.machineName = _persistentData.featuredMachine;


            // Passing true includes inactive children, so buttons on hidden pages are collected
            // too.
            _machineButtons = PandaSlotsLobbyMachineButtonsHost.GetComponentsInChildren<PandaSlotsLobbyMachineButton>(true);

            //Getting all machine buttons
            foreach (PandaSlotsLobbyMachineButton machineButton in _machineButtons) {
                string machineName = machineButton.machineName;

                //Adding to the direcotry for only one time for each machine name
                if (!_machineButtonsByName.ContainsKey(machineName)) {
                    _machineButtonsByName.Add(machineName, new List<PandaSlotsLobbyMachineButton>());
                }

                _machineButtonsByName[machineName].Add(machineButton);
            }

            //Iterating over al lmachine buttons, setting the machine-press callback
            foreach (List<PandaSlotsLobbyMachineButton> machineButtonList in _machineButtonsByName.Values) {
                foreach (PandaSlotsLobbyMachineButton machineButton in machineButtonList) {
                    // The delegate ignores its name argument and passes the captured button; the
                    // foreach variable is captured per iteration, so each delegate keeps its own
                    // button.
                    machineButton.onMachinePress = delegate(string name) {
                        onMachineButtonPress(machineButton);
                    };

                    //The progressive slot machine registers to our goldenJackpotChangedListener
                    if(machineButton.hasProgressiveJackpots)
                        goldenJackpotChangedListener += machineButton.onGoldenJackpotChanged;
                }
            }

            //Get the sprite component of the featured machine
            _featuredMachineSprite = m_FeaturedMachine.GetComponentInChildren<tk2dSprite>();

            _spriteCollectionData = _featuredMachineSprite.Collection;
        }



        /// <summary>
        /// Runs after Awake, so _currentPage already holds the restored page when loadPage is
        /// called.
        /// </summary>
        void Start() {

            openStoreButton.OnClick += onOpenStorePress;
            openPremiumStoreButton.OnClick += OnOpenPremiumStorePress;
            collectButton.OnCollectPress += onCollectPress;
			settingsButton.OnClick += onSettingsPress;
			moreGamesButton.OnClick += onMoreGamesPress;

            // This sprite is toggled by setCoinStoreCollectState, hidden while the store collect
            // indication is shown and shown otherwise.
            _openStoreSpriteObject = ((Component)openStoreButton).GetComponentInChildren<tk2dSprite>().gameObject;
           
            SwipeDetection swipeDetectionRef = GetComponent<SwipeDetection>();

            // Every page starts hidden so that only the page loaded next, and later the two pages
            // in a slide, are active.
            foreach (GameObject pagesRef in m_Pages)
            {
                pagesRef.SetActive(false);
            }           
            pageCount = m_Pages.Length;

            loadPage(_currentPage);

            _nextPageButton.OnClick += onNextPagePressed;
            _prevPageButton.OnClick += onPrevPagePressed;
            moreSlots.OnClick += onNextPagePressed;

            // A left swipe goes to the previous page and a right swipe to the next; the moreSlots
            // button also goes to the next page.
            swipeDetectionRef.OnSwipeLeft += onPrevPagePressed;
            swipeDetectionRef.OnSwipeRight += onNextPagePressed;

              _competitionInfoButtonItem.OnClick += onCompetitionInfoPress;


            // The Facebook connect button is optional; OnDestroy repeats the same null check
            // before unsubscribing.
            if (fbConnectButtonObject != null)
            {
                tk2dUIItem fbConnectButtonItem = fbConnectButtonObject.GetComponent<tk2dUIItem>();
                fbConnectButtonItem.OnClick += onFbConnectButtonPress;
            }
        }

        private void onCompetitionInfoPress()
        {
            OnCompetitionInfoPress();
        }

        /// <summary>
        /// Loads the prefab under the caller's request tag and parents it to the bottom bar with
        /// worldPositionStays false, so it keeps the prefab's local placement.
        /// </summary>
        public override void showBonusCollectIndiciation(string requestTag)
        {
            GameObject coinEffectPrefab = ResourceManager.sharedManager.LoadPrefab("BonusCoinsEffect", requestTag);
            GameObject coinEffectRef = UnityEngine.Object.Instantiate(coinEffectPrefab) as GameObject;
            coinEffectRef.transform.SetParent(bottomBarObject.transform, false);
            _currentParticleEffect = coinEffectRef;
        }

        /// <summary>
        /// Fades the first child SpriteRenderer with a Go tween and destroys the effect when it
        /// finishes; the handler reads _currentParticleEffect at that moment, so it destroys
        /// whichever effect is stored then.
        /// </summary>
        public override void destroyBonusCollectIndiciation()
        {
            if (_currentParticleEffect != null)
            {
                SpriteRenderer renderer = _currentParticleEffect.GetComponentInChildren<SpriteRenderer>();
                var fadeTween = renderer.Fade(0.5f, 0.0f);
                fadeTween.setOnCompleteHandler(t => { UnityEngine.Object.Destroy(_currentParticleEffect); });
                Go.addTween(fadeTween);
                Debug.Log("destrooying bonus effect");
            }
        }
        /// <summary>
        /// A null or empty array does nothing, leaving any earlier race state as it was. Otherwise
        /// it clears old indicators and shows the race container in place of the featured machine.
        /// It rebuilds the container's machines and tags each with an indicator.
        /// </summary>
        public override void setCompetitionMachinesByName (string[] machines)
        {

            if (machines != null) {
                if (machines.Length > 0) {

                    
                    //First - clear previous competition effects
                    clearCompetitionIndications();

                    //Hide the featured slot machines - instead we will show a race of them ...
                    m_FeaturedMachine.SetActive(false);
                    m_PandaRaceMachineContainer.gameObject.SetActive(true);

                    //Creat one of our indicator - we will need a few copies
                    var indictorPrefab = ResourceManager.sharedManager.LoadPrefab("ChampionshipIndicatorPrefab");

                    //We cache our participating machines in this list - we need them when we add them to the swipe container...
                    List<GameObject> machineList = new List<GameObject>();

                    //Unregister the machines currently held by the swipe container
                    foreach (var page in m_PandaRaceMachineContainer.m_SwipePages)
                    { 
                        // Old race buttons are removed from the map so later lock and download
                        // updates no longer reach them; each page is expected to carry a machine
                        // button whose name is already a key.
                        var machineButton = page.GetComponent<PandaSlotsLobbyMachineButton>();
                        _machineButtonsByName[machineButton.machineName].Remove(machineButton);
                    }
                    

                    //Instanciate the machine for the race from our prefab - and register them with pressed event callback
                    foreach (string machineConfigName in machines)
                    {
                        // Each race machine is created inactive from the prefab and handed to the
                        // swipe container below; its callback captures this iteration's button.
                        var featured_machine = UnityEngine.Object.Instantiate( m_PandaRaceFeaturedMachinePrefab.gameObject) as GameObject;

                        featured_machine.SetActive(false);

                        var machine_button = featured_machine.GetComponent<PandaSlotsLobbyMachineButton>();
                        machine_button.onMachinePress = delegate (string name)
                        {
                            onMachineButtonPress(machine_button);
                        };

                        // Uses the same "<name>_Image" convention as the featured machine sprite
                        // lookup.
                        machine_button.SetMachineWithTheme(machineConfigName,machineConfigName + "_Image");

                        //Add it to the machine list for the swipe container
                        machineList.Add(featured_machine);

                        //Add them to our machine registery for propper functionality
                        if (!_machineButtonsByName.ContainsKey(machineConfigName)) {
                            _machineButtonsByName.Add(machineConfigName, new List<PandaSlotsLobbyMachineButton>());
                        }
                        _machineButtonsByName[machineConfigName].Add(machine_button);
                    }

                    //Clear previous content and assign the new ones
                    m_PandaRaceMachineContainer.clearContent();
                    m_PandaRaceMachineContainer.setContent(machineList.ToArray());


                    //Add indicator to each machine in the race swipe container
                    foreach (string machine_name in machines) 
                    {                    
                        // Index 0 is the first button registered for that name. For a machine that
                        // also sits on a lobby page, that is the page button added in Awake, so
                        // the indicator goes on the page button rather than the race copy.
                        var machines_button = _machineButtonsByName[machine_name][0];
                        var button_transform = machines_button.transform;
                        var go = GameObject.Instantiate(indictorPrefab) as GameObject;

                        go.transform.SetParent(button_transform, false);
                        _competitionIndcatorsList.Add(go);
                    }

                }
            }
        }

        /// <summary>
        /// Destroys every indicator and empties the list, so a later setCompetitionActive no longer
        /// toggles them.
        /// </summary>
        public override void clearCompetitionIndications()
        {
            //Clearing all competition indications from machine icons
            foreach (GameObject indicatorRef in _competitionIndcatorsList)
            {
                UnityEngine.Object.Destroy(indicatorRef);
            }

            //Clear machine indication list in any case
            _competitionIndcatorsList.Clear();
        }

        public override void setCompetitionTimeLeft(string formattedTime)
        {
            _competitionMachineTimeComponent.text = formattedTime;
        }

     
        /// <summary>
        /// Toggles between the featured machine and the race container and shows or hides every
        /// indicator to match.
        /// </summary>
        public override void setCompetitionActive(bool active)
        {
            //When active we want to show the competition machines - otherwise the currently featured machine...
            m_FeaturedMachine.SetActive(!active);
            m_PandaRaceMachineContainer.gameObject.SetActive(active);

            //Setting indication visibility
            foreach (GameObject indicatorRef in _competitionIndcatorsList)
            {
                indicatorRef.SetActive(active);
            }
        }

        /// <summary>
        /// With a null name it uses the saved preference, or else the default set in Awake. If
        /// m_FeaturedMachine is missing or the name has no STAGES_REQUIREMENTS entry, nothing
        /// changes and onComplete is not called.
        /// </summary>
        public override void setFeaturedMachineByName(string machineName,System.Action onComplete) {

            //Gettin the correct machine name
            if (machineName == null) {
                //Get theme from persistent storage
                if (PlayerPreferencesWriter.HasKey(Lobby.FEATURED_MACHINE_STRING)) {
                    machineName = PlayerPreferencesWriter.GetString(Lobby.FEATURED_MACHINE_STRING);
                    _persistentData.featuredMachine = machineName;
                } else {
                    machineName = _persistentData.defaultFeaturedMachine;
                }
            }

            if (m_FeaturedMachine != null) {
                
                //Getting the stage requirements for the featured machine
                var currReq = GameConfig.data.STAGES_REQUIREMENTS.Find(x => x.stageName.Equals(machineName));

                if (currReq != null) {


                    //Getting old machine name
                    string oldMachineName = _persistentData.featuredMachine;
                    //Showing the old machine image
                    int spriteIndex = this._spriteCollectionData.GetSpriteIdByName(oldMachineName + "_Image");

                    _featuredMachineSprite.SetSprite(spriteIndex);
                    _featuredMachineButton.machineName = machineName;
                   

                    //Switch image only if machine was changed
                    if (!oldMachineName.Equals(machineName))
                    {
                        //Setting new machine name
                        int newSpriteIndex = this._spriteCollectionData.GetSpriteIdByName(machineName + "_Image");
                        changeFeaturedMachineAnimation(newSpriteIndex);
                    }


                    //Remove mapping from all machine buttons for the current featured stage
                    _machineButtonsByName[oldMachineName].Remove(_featuredMachineButton);

                    //Map all machine buttons for featured machine button
                    _featuredMachineButton.machineName = machineName;

                    //Add new mapping
                    if (!_machineButtonsByName.ContainsKey(machineName)) {
                        _machineButtonsByName.Add(machineName, new List<PandaSlotsLobbyMachineButton>());
                    }

                    _machineButtonsByName[machineName].Add(_featuredMachineButton);

                    //Setting the new callback for machine featured machine button
                    _featuredMachineButton.onMachinePress = delegate(string name) {
                        onMachineButtonPress(_featuredMachineButton);
                    };

                    //Saving the featured machine name in the persistent data
                    _persistentData.featuredMachine = machineName;
                    // Saved to preferences so a later call with a null name resolves to this
                    // machine.
                    PlayerPreferencesWriter.SetString(Lobby.FEATURED_MACHINE_STRING, machineName);

                    // Called without a null check, only on the path where the machine was found in
                    // the requirements.
                    onComplete();
                }   
            } 

        }

        /// <summary>
        /// Sets the new sprite directly; the name is kept for the transition step but no tween runs
        /// here.
        /// </summary>
        private void changeFeaturedMachineAnimation(int spriteIndexToChange)
        {
            _featuredMachineSprite.SetSprite(spriteIndexToChange);
        }

        public override void SetActiveFacebookConnectIncenative(bool isActive)
        {
            if (fbConnectButtonObject != null)
            {
                fbConnectButtonObject.SetActive(isActive);
            }
        }

        private void onFbConnectButtonPress()
        {
            OnFacebookPress();
        }

        private void onCollectPress()
        {
            OnCollectPress();
        }
		
		private void onSettingsPress() {
			OnSettingsPress();
		}
		private void onMoreGamesPress() {
			OnMoreGamesPress();
		}

        /// <summary>
        /// Each button from Awake looks up its requirement by exact name; buttons without an entry
        /// keep their current state, and race copies are not in _machineButtons.
        /// </summary>
        public override void setStagesRequirements (List<StageRequirements> listOfRequirements)
        {
            foreach (PandaSlotsLobbyMachineButton button in _machineButtons)
            {
                //Obtain engagement requirements for this stage for current player - if found
                StageRequirements requirements = listOfRequirements.Find(x => x.stageName == button.machineName);

                if (requirements != null)
                {
                    //Put this information on machine button
                    string lockedString = getLockedString(requirements.requiredLevel, requirements.requiredBalance);
                    button.init(lockedString);
                }
            }
        } 

        /// <summary>
        /// Applies to the buttons collected in Awake only, unlike SetUIStatus, which walks the
        /// whole map.
        /// </summary>
        public override void setStagesButtonEnabledStatus(bool isEnabled)
        {
            foreach (PandaSlotsLobbyMachineButton button in _machineButtons)
            {
                button.setButtonStatus(isEnabled);
            }
        }

        public override void runStageEnterAnimationSequence(Action onCompletion)
        { 
            base.runStageEnterAnimationSequence(onCompletion);
        } 
            
        public override void runStageExitAnimationSequence(Action onCompletion)
        {
            base.runStageExitAnimationSequence(onCompletion);    
        }

        /// <summary>
        /// Note the argument order: the level component takes progress first and level second.
        /// </summary>
        public override void setLevelProgress(int level, long progress)
        {
            //Update the level component
            _guiLevelComponent.setScore(progress, level);
        }


        public override void setLevel(int level)
        {
            //Update the level component
            _guiLevelComponent.setLevel(level); 
        }


        /// <summary>
        /// Names with no registered buttons are ignored, and every button sharing the name gets the
        /// same lock state.
        /// </summary>
        public override void setStageLockState(string stageName, bool isLocked)
        {
            if (_machineButtonsByName.ContainsKey(stageName)) {
                foreach (PandaSlotsLobbyMachineButton button in _machineButtonsByName[stageName]) {
                    button.updateLockState(isLocked);
                }
            }
        }

        /// <summary>
        /// Both shows the state and gates pressing: the collect button is enabled only when a
        /// collect is available.
        /// </summary>
        public override void setCollectState(bool canCollect, string collectTimeString)
        {
            collectButton.Display(canCollect, collectTimeString);
            collectButton.setEnabled(canCollect);
        }

        /// <summary>
        /// The collect indication shows only when the store can be displayed and a collect is
        /// available. In every other case it is hidden and the store sprite comes back.
        /// </summary>
        public override void setCoinStoreCollectState(bool canCollect, string collectTimeString, bool hasTakenCoinStoreBonusBefore)
        {
            if(CoinStoreManager.instance.canStoreBeDsiplayed)
            {
                if (canCollect)
                {
                    // The start animation runs only when the indication goes from hidden to shown,
                    // so repeated calls while collectable do not restart it.
                    if (!coinStoreCollectIndication.activeSelf)
                    {
                        CoinStoreCollectIndicationAnimation coinStoreCollectIndicationAction = coinStoreCollectIndication.GetComponent<CoinStoreCollectIndicationAnimation>();
                        coinStoreCollectIndicationAction.runStartAnimation(hasTakenCoinStoreBonusBefore);
                        coinStoreCollectIndication.SetActive(true); //Show the icon of store
                    }
                    _openStoreSpriteObject.SetActive(false);   //Hide the BONUS words 
                }
                else
                {
                    coinStoreCollectIndication.SetActive(false);
                    _openStoreSpriteObject.SetActive(true);
                }
            }
            else
            {
                coinStoreCollectIndication.SetActive(false);
                _openStoreSpriteObject.SetActive(true);
            }
        }

        /// <summary>
        /// Delegates to the indication's own animation component and leaves the store sprite
        /// untouched.
        /// </summary>
        public override void disableCoinStoreCollectIndication()
        {
             CoinStoreCollectIndicationAnimation coinStoreCollectIndicationAction = coinStoreCollectIndication.GetComponent<CoinStoreCollectIndicationAnimation>();
             coinStoreCollectIndicationAction.disableIndication();
        }

        /// <summary>
        /// Uses a fixed duration of 1 second; the overload below takes a caller-supplied duration.
        /// </summary>
        public override void setBalance(long balance)
        {
            //Update balance component
            _GUIBalanceComponent.setBalance(balance,1f);   
        }

        public override void setBalanceImmediate(long balance)
        {
            this._GUIBalanceComponent.setImmediate(balance);
        }

        public override void setBalance(long balance, float duration)
        {
            this._GUIBalanceComponent.setBalance(balance, duration);
        }

        /// <summary>
        /// Same pattern as setBalance, applied to the premium balance label.
        /// </summary>
        public override void setPremiumBalance(long balance)
        {
            //Update balance component
            _GUIPremiumBalanceComponent.setBalance(balance, 1f);   
        }

        public override void setPremiumBalanceImmediate(long balance)
        {
            //Update balance component
            _GUIPremiumBalanceComponent.setImmediate(balance);
        }

        public override void setPremiumBalance(long balance, float duration)
        { 
            this._GUIPremiumBalanceComponent.setBalance(balance, duration);
        }

        /// <summary>
        /// Launches 15 coins one after another along a tween chain. Each flight lasts 1.5 / 15 =
        /// 0.1 s and is followed by a delay of 0.5 × (1.5 × 0.9) / 15 = 0.045 s. The whole chain
        /// therefore runs about 15 × 0.145 ≈ 2.2 s.
        /// </summary>
        public override void shootCoinsAnimation()
        {

            int coinsAmount = 15;
            float duration = 1.5f;
            float totalTime = duration * 0.9f;

            float gapDuration = duration / (float)coinsAmount;
            float spawnGapDuration = 0.5f * (totalTime / (float) coinsAmount);

            GoTweenChain chain = new GoTweenChain();

            for (int i = 0; i < coinsAmount; i++)
            {
                // Every coin flies from the collect button to the balance label, using positions
                // read now when the chain is built.
                chain.append(getShootingCoinTween(
                    collectButton.transform.position, _balanceTextComponent.transform.position, gapDuration , coinToShootPrefab));
                chain.appendDelay(spawnGapDuration);
            }

            chain.play();
        }

        /// <summary>
        /// Does nothing once _balanceTextComponent is null, which OnDestroy sets; the target keeps
        /// the source's shifted z so the flight stays in one plane.
        /// </summary>
        public override void shootCoinsAnimationFromPosition(Vector3 shootingSourcePosition) {
            if (_balanceTextComponent != null) {
                //Subtract 1 from Z coordinate so the coins will shoot in front of any existing UI
                Vector3 from = shootingSourcePosition - new Vector3(0, 0, 1);
                Vector3 to = new Vector3(_balanceTextComponent.transform.position.x, _balanceTextComponent.transform.position.y,from.z);
                // Passes the fixed arguments 1f and 7 to the shared helper along with this
                // component.
                Tools.ShootCoinsAt(from, to, 1f, 7,this);
            }
        }

        /// <summary>
        /// Mirrors shootCoinsAnimationFromPosition but aims at the premium balance label and uses
        /// the premium helper.
        /// </summary>
        public override void shootPremiumCoinsAnimationFromPosition(Vector3 shootingSourcePosition)
        {
            if (_premiumBalanceTextComponent != null)
            {
                //Subtract 1 from Z coordinate so the coins will shoot in front of any existing UI
                Vector3 from = shootingSourcePosition - new Vector3(0, 0, 1);
                Vector3 to = new Vector3(_premiumBalanceTextComponent.transform.position.x, _premiumBalanceTextComponent.transform.position.y, from.z);
                Tools.ShootPremiumCoinsAt(from, to, 1f, 7, this);
            }
        }

        /// <summary>
        /// The coin is created hidden at the source and shown only when its tween begins, so coins
        /// waiting in the chain stay invisible. On arrival it plays "moneyDrop" and is destroyed at
        /// once.
        /// </summary>
        private GoTween getShootingCoinTween(Vector3 fromPosition, Vector3 toPosition, float duration, GameObject prefab)
        {
 
            GameObject coin = UnityEngine.Object.Instantiate(prefab) as GameObject;

            coin.SetActive(false);
            coin.transform.position = fromPosition;

            var chainItem = coin.transform.positionTo(duration, toPosition);
            chainItem.setOnBeginHandler(t => coin.SetActive(true));

            chainItem.setOnCompleteHandler (t => {
                SoundManager.sharedManager().playEffect ("moneyDrop");
                UnityEngine.Object.DestroyImmediate (coin.gameObject);
            });   
            return chainItem;
        }


        /// <summary>
        /// Forwards progress to every button registered under the stage name; unknown names are
        /// ignored.
        /// </summary>
        public override void setStageDownloadProgress(string stageName, float progress)
        {
            if (_machineButtonsByName.ContainsKey(stageName)) {
                foreach (PandaSlotsLobbyMachineButton button in _machineButtonsByName[stageName]) {
                    button.setStageDownloadProgress(progress);
                }
            }
        }

        /// <summary>
        /// On failure the buttons hear the result only after the user closes the failure popup; on
        /// success they are told at once. Either way only buttons registered under the name are
        /// updated.
        /// </summary>
        public override void onStageDownloadCompleted(string stageName, bool downloadSucceeded, string resultString)
        {
            if (!downloadSucceeded)
            {
                //Show messege to user
                //Connection to our server was interrupted – Check internet connection

                ShowDownloadFailedPopup(() =>
                {
                    if (_machineButtonsByName.ContainsKey(stageName))
                    {
                        foreach (PandaSlotsLobbyMachineButton button in _machineButtonsByName[stageName])
                        {
                            button.onStageDownloadCompleted(downloadSucceeded, resultString);

                        }
                    }
                });
            }
            else
            {
                if (_machineButtonsByName.ContainsKey(stageName))
                {
                    foreach (PandaSlotsLobbyMachineButton button in _machineButtonsByName[stageName])
                    {
                        button.onStageDownloadCompleted(downloadSucceeded, resultString);

                    }
                }
            }

        }

        /// <summary>
        /// Acts on failure only: re-enables the lobby UI and shows the failure popup with no close
        /// action.
        /// </summary>
        public void HandleChapterDownloadCompletion(string stageName, bool downloadSucceeded, string resultString)
        {
            if(!downloadSucceeded)
            {
                SetUIStatus(true);
                ShowDownloadFailedPopup(null);
            }
        }

        /// <summary>
        /// Assigning transform.parent keeps the popup's world position. Its z is then lowered by 10
        /// so it draws in front of the lobby. The close callback is null-checked inside the
        /// wrapper, so callers may pass null.
        /// </summary>
        private void ShowDownloadFailedPopup(Action onClose)
        {
            GameObject downloadFailedPopup = UnityEngine.Object.Instantiate(_downloadFailedPopupPrefab) as GameObject;
            downloadFailedPopup.transform.parent = transform; //PandaSlotsLobbyGUIButtons Holder
            Vector3 position = downloadFailedPopup.transform.position;
            position.z -= 10;
            downloadFailedPopup.transform.position = position;

            var downloadFailedPopupRef = downloadFailedPopup.GetComponent(typeof(IDownloadFailedPopup)) as IDownloadFailedPopup;
            downloadFailedPopupRef.Show(() =>
            {
                if (onClose != null)
                {
                    onClose();
                }
            });
        }


        /// <summary>
        /// Plays no launch animation and reports completion synchronously to the caller.
        /// </summary>
        public override void runStageLaunchAnimationSequence(string stageName, Action onComplete)
        {
            onComplete();
        }



        /// <summary>
        /// Plays no animation and does not invoke onComplete.
        /// </summary>
        public override void runStageLockedAnimationSequence(string stageName, Action onComplete)
        {

        }

        /// <summary>
        /// Notifies every button sharing the stage name; names without buttons are ignored.
        /// </summary>
        public override void onStageDownloadStarted(string stageName)
        {
            if (_machineButtonsByName.ContainsKey(stageName)) {
                foreach (PandaSlotsLobbyMachineButton button in _machineButtonsByName[stageName]) {
                    button.onStageDownloadStarted();
                }
            }                   
        }

        /// <summary>
        /// Toggles the store, collect, settings, more-games and competition info controls. It also
        /// toggles every button in the name map, which includes race copies and the featured button
        /// once registered.
        /// </summary>
        public override void SetUIStatus(bool enabled)
        {
            Debug.Log("Setting buttons enabled = ");
            openStoreButton.enabled = enabled;
            collectButton.setEnabled(enabled);
            settingsButton.enabled = enabled;
            moreGamesButton.enabled = enabled;
            _competitionInfoButtonItem.enabled = enabled;
            foreach (List<PandaSlotsLobbyMachineButton> list in _machineButtonsByName.Values) {
                foreach (PandaSlotsLobbyMachineButton machineButton in list)
                {
                    machineButton.setButtonStatus(enabled);
                }
            }

        }

        /// <summary>
        /// Same lookup pattern as the other per-stage updates, so duplicates of a machine all show
        /// the same status.
        /// </summary>
        public override void setStageDownloadStatus(string stageName, bool isDownloading)
        {
            if (_machineButtonsByName.ContainsKey(stageName)) {
                foreach (PandaSlotsLobbyMachineButton button in _machineButtonsByName[stageName]) {
                    button.setStageDownloadStatus(isDownloading);
                }
            }           
        }

        /// <summary>
        /// Returns true only when a button collected in Awake carries the stage name. Race copies
        /// are not in _machineButtons, so a stage reachable only through them returns false.
        /// </summary>
        public override bool ShouldEnterStageAfterDownload(string stageName)
        {
            //Default behavior - return true
            foreach (PandaSlotsLobbyMachineButton machineButton in _machineButtons) {
                if (machineButton.machineName == stageName) {
                    return true;
                }
            }                

            return false;
        }

        /// <summary>
        /// The null check covers the case where no button registered for jackpot updates in Awake.
        /// </summary>
        public override void SetGoldJackpotText(long goldJackpot)
        {
            //Send the event to the progressive jackpot machines
            if(goldenJackpotChangedListener != null)
                goldenJackpotChangedListener(goldJackpot);

        }
     
        /// <summary>
        /// Finishes any running page tween before saving _currentPage, so the index stored for the
        /// next lobby visit is taken after the slide has ended.
        /// </summary>
        private void onMachineButtonPress(PandaSlotsLobbyMachineButton machineButton) {

            if (_currentTween != null) {
                _currentTween.complete();
            }

            _persistentData.m_currentPage = _currentPage;
            OnMachinePress(machineButton.machineName);
        }

        private void onOpenStorePress() {
            OnOpenStore();
        }

        private void OnOpenPremiumStorePress() {
            OnOpenPremiumStore();
        }

        /// <summary>
        /// Picks the next page with wrap-around (with 3 pages, page 2 goes to 0). It places that
        /// page 1200 units right of the current one, swaps the indicators at once and slides the
        /// container left. On completion it hides the old page and advances _currentPage the same
        /// way.
        /// </summary>
        private void onNextPagePressed()
        {
            if (!animationInProgress) {
                int nextPage;
                if (_currentPage < (pageCount-1)) {
                    nextPage = _currentPage + 1;
                } else {
                    nextPage = 0;
                }

                animationInProgress = true;
                m_Pages [nextPage].SetActive (true);
                // Placement is relative to the current page's local x, since the container keeps
                // shifting by 1200 with each slide rather than being reset.
                m_Pages [nextPage].transform.localPosition = new Vector3 (m_Pages [_currentPage].transform.localPosition.x + 1200, 0, m_AllPages.transform.localPosition.z);

                m_PageIndicator [nextPage].SetActive (true);
                m_PageIndicator [_currentPage].SetActive (false);

                moveAnimation (SwipeDirection.Left, () => {
                    m_Pages [_currentPage].SetActive (false);
                    if (_currentPage < (pageCount - 1)) {
                        _currentPage++;
                    } else { 
                        _currentPage = 0;
                    }
                    animationInProgress = false;

                });

            } else {
                _currentTween.complete();
                animationInProgress = false;
                onNextPagePressed();
            }
        }

        /// <summary>
        /// Mirror of onNextPagePressed: page 0 wraps to pageCount - 1. The previous page is placed
        /// 1200 units to the left and the container slides right.
        /// </summary>
        private void onPrevPagePressed()
        {
            if (!animationInProgress) { 
                int prevPage;

                if (_currentPage > 0) {
                    prevPage = _currentPage - 1;
                } else {
                    prevPage = pageCount - 1;
                }

                animationInProgress = true;
                m_Pages [prevPage].SetActive (true);
                m_Pages [prevPage].transform.localPosition = new Vector3 (m_Pages [_currentPage].transform.localPosition.x - 1200, 0, m_AllPages.transform.localPosition.z);

                m_PageIndicator [prevPage].SetActive (true);
                m_PageIndicator [_currentPage].SetActive (false);

                moveAnimation (SwipeDirection.Right, () => {
                    m_Pages [_currentPage].SetActive (false);
                    if (_currentPage > 0) {
                        _currentPage--;
                    } else {
                        _currentPage = pageCount - 1 ;
                    }
                    animationInProgress = false;
                });
            } else {
                _currentTween.complete();
                animationInProgress = false;
                onPrevPagePressed();
            }
        }

        /// <summary>
        /// Right maps to +1 and Left to -1, so the container's target x is its current x plus
        /// direction × 1200. Its y and z are kept.
        /// </summary>
        private void moveAnimation(SwipeDirection swipeDirection, Action onCompleteOut){

            int direction;
            if(swipeDirection == SwipeDirection.Right){
                direction = 1;
            } else{
                direction = -1;
            }

            Vector3 toPosition = new Vector3(m_AllPages.transform.localPosition.x + direction * 1200, m_AllPages.transform.localPosition.y, m_AllPages.transform.localPosition.z);

            // Uses the inspector duration and ease type; the tween is stored in _currentTween so
            // presses and machine presses can complete it.
            GoTween currentTween = m_AllPages.transform.localPositionTo(SWIPE_ANIMATION_DURATION, toPosition);

            currentTween.easeType = m_SwipeEypeType;
            _currentTween = currentTween;
            currentTween.play();

            currentTween.setOnCompleteHandler(t => onCompleteOut());

          
        }

        /// <summary>
        /// Shows the page at local zero and lights its indicator without touching the container's
        /// position.
        /// </summary>
        private void loadPage(int pageNumber){
            _currentPage = pageNumber;
            m_Pages[pageNumber].SetActive(true);
            m_Pages[pageNumber].transform.localPosition = Vector3.zero;
            m_PageIndicator [_currentPage].SetActive (true);
        }

        /// <summary>
        /// Joins the localized level text and the raw balance with " &amp; " when both are
        /// required. A value of 0 or less drops its part, so level 5 with balance 0 gives only the
        /// level text and both 0 give an empty string.
        /// </summary>
        protected override string getLockedString(int requiredLevel, long requiredBalance) {
                                             
            //Constract locked string for stage button
            { 
                string levelString = string.Empty;
                string balanceString = string.Empty;
                string AndString = string.Empty;

                //add level string
                if (requiredLevel > 0)
                {
                    levelString = string.Format(LocalizationManager.sharedManager.GetTextValue("SlotsGUI.levelSafeText"), requiredLevel);
                }

                //add balance string
                if (requiredBalance > 0)
                {
                    balanceString = requiredBalance.ToString();
                }

                //add connecting string
                if (requiredLevel > 0 && requiredBalance > 0)
                {
                    AndString = " & ";
                }

                return string.Format("{0}{1}{2}", levelString, AndString, balanceString);
            }
        }

        void Update()
        {
        }


        /// <summary>
        /// Detaches the listed handlers from their buttons and clears the balance label reference,
        /// which the coin-shooting method checks before running.
        /// </summary>
        void OnDestroy()
        {
            openStoreButton.OnClick -= onOpenStorePress;
            collectButton.OnCollectPress -= onCollectPress;
            settingsButton.OnClick -= onSettingsPress;
            moreSlots.OnClick -= onNextPagePressed;
			moreGamesButton.OnClick -= onMoreGamesPress;

            _nextPageButton.OnClick -= onNextPagePressed;
            _prevPageButton.OnClick -= onPrevPagePressed;
            _competitionInfoButtonItem.OnClick -= onCompetitionInfoPress;


              _balanceTextComponent = null;

            if (fbConnectButtonObject != null)
            {
                tk2dUIItem fbConnectButtonItem = fbConnectButtonObject.GetComponent<tk2dUIItem>();
                fbConnectButtonItem.OnClick -= onFbConnectButtonPress;
            }
        }

        /// <summary>
        /// Instantiates the race-not-active prefab at the scene root with the prefab's own
        /// transform.
        /// </summary>
        public void showRaceNotActive()
        {
            var newObject = UnityEngine.Object.Instantiate(m_pandaRaceNotActivePrefab) as GameObject;
        }

        /// <summary>
        /// Same as showRaceNotActive but with the no-internet-connection prefab.
        /// </summary>
        public void showRaceNoConnection()
        {
            var newObject = UnityEngine.Object.Instantiate(m_pandaRaceNoInternetConnection) as GameObject;

        }
    }
}
