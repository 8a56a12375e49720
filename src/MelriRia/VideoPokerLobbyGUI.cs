/*
 * Runs the video poker lobby screen. It shows the balance, level and collect state that arrive
 * through the AbstractLobbyGUI overrides, and it turns presses on the store, collect, settings,
 * more-games and machine buttons into the base class's On… calls. Awake caches the text
 * components, builds the balance and level helpers and groups the machine buttons by machineName.
 * Start subscribes the button events, and OnDestroy removes those same five subscriptions. Balance
 * updates share the backing field _balance and can count upward through a Go tween on the balance
 * property. The coin effects fly coin prefabs toward the balance text.
 */
using System;
using System.Collections.Generic;
using BestHTTP;
using DarkTonic.MasterAudio;
using Facebook;
using Facebook.MiniJSON;
using MelriRia;
using MelriRia.GUI;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using com.shephertz.app42.paas.sdk.csharp.user;
using MelriRia.Store;

namespace MelriRia
{
    public class VideoPokerLobbyGUI : AbstractLobbyGUI {
        /// <summary>
        /// Maps each machineName to every button that carries it, so several buttons can share one
        /// stage name. It is filled once in Awake and walked again by SetUIStatus.
        /// </summary>
        private Dictionary<string, List<VideoPokerLobbyMachineButton>> stageMachingButtons = new Dictionary<string, List<VideoPokerLobbyMachineButton>>();
        private const float COLLECT_LABEL_Y_OFFSET = 30f;

        public tk2dUIItem openStoreButtonLobby;
        public tk2dUIItem openStoreButtonTopBar;

        public GameObject balanceTextObject;
        private TextMeshPro balanceText;
        private GUIBalanceComponent guiBalanceComponent;

        public tk2dUIProgressBar levelProgress;
        public GameObject levelLabelObject;
        private ITextComponent levelText;

        public GameObject levelProgressLabelObject;
        private ITextComponent levelProgressLabel;
        private GUILevelComponent guiLevelComponent;
     
        public VideoPokerLobbyCollectButton collectButton;
        public tk2dUIItem settingsButton;
        public tk2dUIItem moreGamesButton;
        public SpriteRenderer moreGamesSprite;
        public GameObject VideoPokerLobbyMachineButtonsHost;

        public GameObject coinToShootPrefab;

        private tk2dSpriteCollectionData spriteCollection;

        private ILobbyInOutAnimationController animationController;

        private PandaSlotsLobbyPersistentData data;

        private VideoPokerLobbyMachineButton[] machinesButtons;

        private bool isOpen;
        private bool isOpenFacebook;

        private GoTween MachineButtonScale;
        private GoTween balanceTween;

        private long _balance;
        /// <summary>
        /// The setter writes the backing field and reformats the on-screen text in one step. The
        /// tween in setBalance drives this property by its name "balance", so renaming it breaks
        /// that animation.
        /// </summary>
        public long balance {
            get { return this._balance; }
            set {
                this._balance = value;
                this.balanceText.text = Tools.getNumericFormatString(value);
            }
        }

        public AudioClip lobbyMusic;

        /// <summary>
        /// Must run before any balance or level setter is called, because balanceText, the level
        /// labels and both helper components are only assigned here.
        /// </summary>
        void Awake()
        {
            this.balanceText = balanceTextObject.GetComponent<TextMeshPro>();
            this.levelProgressLabel = (ITextComponent)this.levelProgressLabelObject.GetComponent(typeof(ITextComponent));
            this.levelText = (ITextComponent)this.levelLabelObject.GetComponent(typeof(ITextComponent));

            this.guiBalanceComponent = GUIBalanceComponent.Create(this.balanceText,this.gameObject);
            this.guiLevelComponent = new GUILevelComponent(this.levelProgress,this.levelText,this.levelProgressLabel);

            // Reuses an object found by this name, or else creates one with the component
            // attached, so the GetComponent call below has a component to return.
            GameObject go = GameObject.Find("PandaSlotsLobbyPersistentData");
            if (go == null) {
                go = new GameObject("PandaSlotsLobbyPersistentData");
                go.AddComponent<PandaSlotsLobbyPersistentData>();
            }
            this.data = go.GetComponent<PandaSlotsLobbyPersistentData>();

            this.machinesButtons = VideoPokerLobbyMachineButtonsHost.GetComponentsInChildren<VideoPokerLobbyMachineButton>();

            // A name seen for the first time gets a new list, and later buttons with the same name
            // are appended to that list.
            foreach (var b in machinesButtons) {
                string stageName = b.machineName;
                if (!this.stageMachingButtons.ContainsKey(stageName)) {
                    this.stageMachingButtons.Add(stageName,new List<VideoPokerLobbyMachineButton>());
                }
                this.stageMachingButtons[stageName].Add(b);
            }

            foreach (var buttonList in stageMachingButtons.Values) {
                foreach (var machineButton in buttonList) {
                    // A foreach loop gives each iteration its own machineButton variable, so each
                    // lambda forwards its own button. The name argument the button passes in is
                    // ignored.
                    machineButton.onMachinePress = (name) => onMachineButtonPress(machineButton);
                }
            }
        }

        void Start()
        {
            // Each handler added here is removed in OnDestroy, so a new subscription needs a
            // matching removal there.
            this.openStoreButtonLobby.OnClick += this.onOpenStorePressLobbyButton;
            this.openStoreButtonTopBar.OnClick += this.onOpenStorePressTopBar;
            this.collectButton.OnCollectPress += this.onCollectPress;

            this.settingsButton.OnClick += this.onSettingsPress;
            this.moreGamesButton.OnClick += this.onMoreGamesPress;

            GameObject fbGo = this.moreGamesButton.gameObject;

            // The lobby track is cross-faded in only when a clip is assigned in the inspector.
            // SetUIStatus checks the same field before it stops music.
            if (lobbyMusic != null)
            {
                SoundManager.sharedManager ().crossInBackgroundMusic (lobbyMusic);
            }
        }

        public override void setFeaturedMachineByName(string machineName, Action onComplete) {
        }

        public override void SetActiveFacebookConnectIncenative(bool isActive) {

        }
        

        private void onCollectPress() {
            this.OnCollectPress();
        }

        private void onSettingsPress() {
            this.OnSettingsPress();
        }

        private void onMoreGamesPress() {
            this.OnMoreGamesPress();
        }

        /// <summary>
        /// For each button, List.Find returns the first requirement whose stageName matches, so
        /// duplicates after it are ignored. A button with no match keeps its earlier locked text.
        /// </summary>
        public override void setStagesRequirements(List<StageRequirements> listOfRequirements) {
            foreach (var machineButton in machinesButtons) {
                StageRequirements reqs = listOfRequirements.Find(requirements => requirements.stageName == machineButton.machineName);
                if (reqs != null) {
                    string lockedString = getLockedString(reqs.requiredLevel,reqs.requiredBalance);
                    machineButton.init(lockedString);
                }
            }
        }

        public override void runStageEnterAnimationSequence(Action onCompletion) {
            this.animationController.RunStageEnterAnimationSequence(onCompletion);
        }

        public override void runStageExitAnimationSequence(Action onCompletion) {
            this.animationController.RunStageExitAnimationSequence(onCompletion);
        }

        public override void setLevelProgress(int level,long progress) {
            this.guiLevelComponent.setScore(progress,level);
        }

        public override void setLevel(int level) {
            this.guiLevelComponent.setLevel(level);
        }

        public override void setStageLockState(string stageName, bool isLocked) {

        }

        public override void setCollectState(bool canCollect, string collectTimeString) {
            // The displayed state and the clickable state both follow canCollect, so a button that
            // cannot collect is also disabled.
            this.collectButton.Display(canCollect, collectTimeString);
            this.collectButton.setEnabled(canCollect);
        }

        public override void setCoinStoreCollectState(bool canCollect, string collectTimeString, bool hasTakeCoinStoreBonusBefore) {
        }

        public override void disableCoinStoreCollectIndication() {
        }


        public override void setBalance(long balance) {
            // Uses a default animation length of 1.2 seconds.
            setBalance(balance, 1.2f);
        }

        public override void setBalanceImmediate(long balance)
        {

            // Assigns the backing field directly instead of the property, so the property setter's
            // text formatting does not run here. The new value is handed to the balance helper
            // instead.
            this.guiBalanceComponent.setImmediate(this._balance = balance);
        }

        public override void setBalance(long balance, float duration) {
            // Stops any balance tween still running on this object, so an older count-up cannot
            // overwrite the value set below.
            Go.killAllTweensWithTarget(this);

            // A drop or an equal value jumps at once. A rise counts up with a QuadOut ease: going
            // from 1000 to 5000 with the default duration eases the shown number upward over 1.2
            // s.
            if (balance <= this._balance) {
                this.balance = balance;
            } else {
                GoTweenConfig config = new GoTweenConfig();
                LongTweenProperty balanceProperty = new LongTweenProperty("balance",balance);
                config.addTweenProperty(balanceProperty);
                config.setEaseType(GoEaseType.QuadOut);
                // The completion handler assigns the exact target, so the last value shown is the
                // requested balance rather than an eased intermediate.
                this.balanceTween = new GoTween(this,duration,config,(tween) => this.balance = balance);
                Go.addTween(this.balanceTween);
            }
        }

        public override void shootCoinsAnimation() {
            // With these numbers maxDelay is 1.35 s, each coin flies for 0.1 s, and the gap
            // between coins is 0.5 × 1.35 / 15 = 0.045 s.
            int numCoins = 15;
            float animationTime = 1.5f;
            float maxDelay = 0.9f*animationTime;
            float coinAnimationTime = animationTime / numCoins;
            float delayBetweenCoins = 0.5f * (maxDelay / numCoins);
            
            GoTweenChain chain = new GoTweenChain();
            for (int i = 0; i < numCoins; i++) {
                // Both ends are moved one unit lower in z than the collect button and the balance
                // text.
                var tween = getShootingCoinTween(this.collectButton.transform.position - new Vector3(0,0,1),
                                                   this.balanceText.transform.position - new Vector3(0,0,1),
                                                   coinAnimationTime,
                                                   this.coinToShootPrefab);

                // The tweens play one after another in a chain, so the whole volley takes about 15
                // × (0.1 + 0.045) ≈ 2.2 s.
                chain.append(tween).appendDelay(delayBetweenCoins);
            }

            chain.play();
        }

        public override void shootCoinsAnimationFromPosition(Vector3 shootingSourcePosition) {
            var fromPosition = shootingSourcePosition - new Vector3(0,0,1);
            // The target takes the balance text's x and y but keeps the source z, so the coins
            // move in a single z plane.
            var toPosition = new Vector3(this.balanceText.transform.position.x,this.balanceText.transform.position.y,fromPosition.z);

            Tools.ShootCoinsAt(fromPosition,toPosition,1f,7,this);
        }

        private GoTween getShootingCoinTween(Vector3 fromPosition,Vector3 toPosition,float duration,GameObject prefab) {
            // All coins are created up front at the source but stay inactive. Each one becomes
            // visible only when its own tween begins in the chain.
            var coin = UnityEngine.Object.Instantiate(prefab);
            coin.SetActive(false);
            coin.transform.position = fromPosition;

            var t = coin.transform.positionTo(duration,toPosition,false);

            t.setOnBeginHandler((tween) => coin.SetActive(true));
            // When a coin arrives, the coin sound plays and the instance is destroyed, so no coin
            // objects remain after the volley.
            t.setOnCompleteHandler((tween) => {
                SoundManager.sharedManager().playEffect("sndCoinMachine");
                GameObject.DestroyImmediate(coin.gameObject);
            });
            return t;
        }



        public override void setStageDownloadProgress(string stageName, float progress) {
        }

        public override void onStageDownloadCompleted(string stageName,bool downloadSucceeded, string resultString) {
        }

        public override void runStageLaunchAnimationSequence(string stageName, Action onComplete) {
            // No launch animation runs here, so the caller's continuation is invoked immediately
            // and synchronously.
            onComplete();
        }

        public override void runStageLockedAnimationSequence(string stageName ,Action onComplete) {

        }

        public override void onStageDownloadStarted(string stageName) {
        }

        public override void SetUIStatus(bool enabled) {
            Debug.Log("VPSLobbyStatus: ");
            // Every interactive element is toggled together, including each grouped machine
            // button, so the whole lobby blocks or accepts input as one unit.
            this.openStoreButtonLobby.enabled = enabled;
            this.openStoreButtonTopBar.enabled = enabled;
            this.collectButton.setEnabled(enabled);
            this.settingsButton.enabled = enabled;
            this.moreGamesButton.enabled = enabled;

            foreach (var buttonList in stageMachingButtons.Values) {
                foreach (var machineButton in buttonList) {
                    machineButton.setButtonStatus(enabled);
                }
            }

            // Disabling the lobby also stops the secondary background music, but only when a lobby
            // clip was assigned.
            if (!enabled) {
                if (lobbyMusic != null)
                {
                    SoundManager.sharedManager ().StopSecondryBackgroundMusic ();
                }
            }
        }

        public override void setStageDownloadStatus(string stageName, bool isDownloading) {
        }

        /// <summary>
        /// Returns true for any stage name held by at least one machine button, and false
        /// otherwise.
        /// </summary>
        public override bool ShouldEnterStageAfterDownload(string stageName) {
            foreach (var machineButton in this.machinesButtons) {
                if (machineButton.machineName == stageName) {
                    return true;
                }
            }
            return false;
        }

        private void onMachineButtonPress(VideoPokerLobbyMachineButton machineButton) {
            // If a scale tween is held, it is jumped to its end state before the press is
            // forwarded to the base class by machine name.
            if (this.MachineButtonScale != null) {
                this.MachineButtonScale.complete();
            }

            this.OnMachinePress(machineButton.machineName);
        }


        private void onOpenStorePressTopBar() {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            // Both store entry points send the same analytics event and differ only in the VALUE2
            // parameter that records which button opened the store.
            parameters.Add(PandaAnalyticsConstants.VALUE2, PandaAnalyticsConstants.PANDA_STORE_OPEN_MENU_BAR_BUTTON);
            AnalyticsManager.sharedManager().reportEventWithStandardParameters(PandaAnalyticsConstants.EVENT_OPEN_STORE, parameters);

            this.OnOpenStore();
        }

        private void onOpenStorePressLobbyButton () {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add(PandaAnalyticsConstants.VALUE2, PandaAnalyticsConstants.PANDA_STORE_OPEN_LOBBY_BUTTON);
            AnalyticsManager.sharedManager().reportEventWithStandardParameters(PandaAnalyticsConstants.EVENT_OPEN_STORE, parameters);

            this.OnOpenStore();
        
        }


        /// <summary>
        /// Builds the locked-machine text from its parts. For example, level 5 and balance 1000
        /// give the localized level text for 5, then "or", then "1000". A value of zero or less
        /// contributes nothing.
        /// </summary>
        protected override string getLockedString(int requiredLevel, long requiredBalance) {
            string levelString = string.Empty;
            string balanceString = string.Empty;
            string orString = string.Empty;
            if (requiredLevel > 0) {
                levelString = string.Format(LocalizationManager.sharedManager.GetTextValue("questsPopup.level"),requiredLevel);
            }

            if (requiredBalance > 0) {
                balanceString = requiredBalance.ToString();
            }

            // The connector is added only when both requirements are present. String.Format joins
            // the three parts without separators.
            if (requiredLevel > 0 && requiredBalance > 0) {
                orString = "or";
            }
            return String.Format("{0}{1}{2}", levelString, orString, balanceString);
        }

        void Update()
        {

        }

        void OnDestroy()
        {
            this.openStoreButtonLobby.OnClick -= this.onOpenStorePressLobbyButton;
            this.openStoreButtonTopBar.OnClick -= this.onOpenStorePressTopBar;
            this.collectButton.OnCollectPress -= this.onCollectPress;
            this.settingsButton.OnClick -= this.onSettingsPress;
            this.moreGamesButton.OnClick -= this.onMoreGamesPress;
        }
    }
}
