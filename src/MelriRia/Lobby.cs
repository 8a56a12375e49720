/*
 * Runs the lobby stage: Start connects GUI, player, ad, environment, featured-machine and race
 * events to handlers that update balances, stage lock states, download progress and popup windows,
 * and OnDisable and OnDestroy detach them again. Tapping a machine goes through the StageOpener,
 * which reports download start, progress and completion back here and calls
 * shouldOpenStageAfterDownload before it calls openStage. That check looks at
 * blockingWindowsOpenFlags, a list shared by the store, settings, sale promo, interstitial and
 * more-games windows, each adding its name on open and removing it on close. Lock state for each
 * configured stage is recomputed from race machines, the featured machine, player preferences,
 * LobbyPersistentData and the player's balance and level, and the race handlers mirror a
 * RaceManager's state, timer and leaderboard in the GUI. Start dereferences player, so setPlayer
 * has to run before Start.
 */
using UnityEngine;
using System;
using MelriRia;
using System.Collections.Generic;
using SmartLocalization;
using AudienceNetwork;
using System.Xml.Linq;

namespace MelriRia
{
    [RequireComponent(typeof(LobbyStageSettings))]
    public partial class Lobby : AbstractStage 
    {
        /// <summary>
        /// Prefix joined with a stage name to form the player-preferences key that isStageLocked
        /// reads; a stage counts as unlocked when the stored value equals the unbiffedEndians entry
        /// at index 894693.
        /// </summary>
        public static readonly string STAGE_UNLOCKED_STRING = "staage";
        /// <summary>
        /// Player-preferences key holding the featured machine's name, which isStageLocked treats
        /// as unlocked only when no race is enabled.
        /// </summary>
        public static readonly string FEATURED_MACHINE_STRING = "featured_machine_string";
        /// <summary>
        /// These window names go into blockingWindowsOpenFlags; while any of them is present, a
        /// finished remote download does not enter its stage automatically.
        /// </summary>
        public const string INTERSTITIAL_WINDOW_OPEN_STRING = "InterstitialWindowOpen";
        public const string SETTINGS_WINDOW_OPEN_STRING = "SettingsWindowOpen";
        public const string SALE_PROMO_OPEN_STRING = "SalePromoOpen";
        public const string COIN_STORE_OPEN_STRING = "CoinStoreOpen";
        public const string MORE_GAMES_WINDOW_OPEN_STRING = "MoreGamesOpen";
		/// <summary>
		/// Texts for the competition timer: "No Active Race" after a race ends or when none exists,
		/// "No Connection" when offline, and "Connecting" as setupRaceGui's default and on resume
		/// from pause.
		/// </summary>
		private const string NO_ACTIVE_RACE_TIMER_TEXT = "No Active Race";
		private const string NO_CONNECTION_TIMER_TEXT = "No Connection";
		private const string CONNECT_TIMER_TEXT = "Connecting";

		/// <summary>
		/// Every GUI call in this class goes through this reference, and OnDestroy dereferences it
		/// without a null check.
		/// </summary>
		public AbstractLobbyGUI lobbyGUI;
        protected Player player;
        protected LobbyStageSettings lobbyStageSettings;
        /// <summary>
        /// Set only after the stage launch animation has finished and never cleared in this class,
        /// so later openStage calls on this lobby instance are ignored.
        /// </summary>
        bool enteringStage = false;
        /// <summary>
        /// Read by shouldOpenStageAfterDownload for remote downloads only; local downloads ignore
        /// it and always open.
        /// </summary>
        public bool shouldEnterStageAfterDownload = true;

        public AudioClip LobbyMusic;

        /// <summary>
        /// A plain list, so duplicates are kept: Add appends and Remove drops one occurrence, and a
        /// window name added twice needs two removals before Count returns to zero and downloads
        /// can auto-open again.
        /// </summary>
        List<string> blockingWindowsOpenFlags = new List<string>();

        protected StageOpener m_stageOpener;

        /// <summary>
        /// Created in setupRace only when the lobby has a race; openStage hands it to
        /// AppEnvironment as pending data for the stage being entered.
        /// </summary>
        RaceStageData DATA;
        RaceManager raceManager;
		/// <summary>
		/// Most recent stage passed to openStage; unloadOtherLoadedBundles keeps this stage's
		/// bundles along with the newly downloaded stage's.
		/// </summary>
		string lastStageScene;
		Timer AppUpdateTimer;
        /// <summary>
        /// Snapshot of the race machine names last sent to the GUI, compared against the
        /// RaceManager's list in onRaceInfoPollingSuccess to detect changes.
        /// </summary>
        string[] machinesRaceInfolist;
		/// <summary>
		/// Race leaderboard instance, created on demand in onCompetitionInfoPressed and destroyed
		/// when the application pauses.
		/// </summary>
		GameObject leaderboard;
		/// <summary>
		/// World position of the coin store's collect button, used as the start point of the coin
		/// animation in onCoinstoreCollectPress.
		/// </summary>
		Vector3 coinStorePos;
		/// <summary>
		/// Collect button of the most recently opened coin store; onCoinStoreCollectChange forwards
		/// collect state changes to it.
		/// </summary>
		GameObject currentCollectButton;

        protected void Awake()
        {
            // RequireComponent guarantees this component exists on the GameObject, and reading it
            // in Awake makes it available to Start and to getStageName.
            lobbyStageSettings = GetComponent<LobbyStageSettings>();
        }

        // Use this for initialization
        protected void Start()
        {
            // The opener gets callbacks for completion, download start, progress, opening the
            // stage and the auto-open check, so download and open events for a pressed machine all
            // come back into this class.
            m_stageOpener = new StageOpener(onDownloadCompleted, onStageDownloadStarted, onDownloadProgressChange, openStage, shouldOpenStageAfterDownload);

            // Runs first so raceManager is assigned before setupRaceGui and updateLocksState read
            // it later in Start.
            setupRace();
            // Switched on while the lobby runs and back off in OnDisable.
            AppSettingsManager.Instance.ShouldUpdate = true;
            AppSettingsManager.Instance.getModifiersFromServer(player);

            lobbyGUI.OnMachinePress += onMachinePress;
            lobbyGUI.OnOpenStore += onOpenCoinStore;
            lobbyGUI.OnOpenPremiumStore += OnOpenPremiumStore;
            lobbyGUI.OnFacebookPress += OnFacebookInsenativePress;
            lobbyGUI.OnCompetitionInfoPress += onCompetitionInfoPressed;
            // A balance change can cross a stage's requiredBalance, so every lock is re-evaluated.
            player.onBalanceChanged += updateLocksState;

			if (player.didConnectToFB ()) {
				lobbyGUI.SetActiveFacebookConnectIncenative(false);
			}

            // Collect events are subscribed only when the configuration has a lobby; OnDestroy
            // checks the same flag, while OnDisable removes them unconditionally, which is a no-op
            // for a C# event handler that was never added.
            if (GameConfig.data.HAS_LOBBY)
            {
                AppEnvironment.instance.onCollectChange += collectChange;
                AppEnvironment.instance.onCoinStoreCollectChange += onCoinStoreCollectChange;
            }
            
            AdManager.instance.onInterstitialShow += OnInterstitalShwon;
            AdManager.instance.onInterstitialClosed += OnInterstitialClosed;
            AdManager.instance.onShowNetworkInterstital += onShowNetworkInterstital;
            AdManager.instance.onSalePromoDisplay += onSalePromoDisplay;
            AdManager.instance.onShowPromotion += onShowPromotion;

            if (lobbyStageSettings.loadsBannersFromServer)
            {
                LobbyBannersHandler.getBannersPath(player);
            }          

            if (lobbyStageSettings.hasDailyBonus)
            {
                showDailyBonus();
            }

            lobbyGUI.OnCollectPress += collectPressed;
            lobbyGUI.OnSettingsPress += onSettingsPress;
            lobbyGUI.OnMoreGamesPress += moreGamesPressed;
            lobbyGUI.OnChapterReplace += onChapterReplace;
            AppEnvironment.instance.onSpecialGift += onSpecialGift;
			AppEnvironment.instance.onSyncedFromServer += OnSyncFromServer;
            // Tags later resource requests with the lobby tag.
            LoadingManager.sharedManager().setResourceRequestTag(lobbyStageSettings.lobbyTag);

            // For each configured stage, the GUI's download status is set from AssetBundleManager,
            // so a download already in progress when the lobby starts is shown as such.
            foreach (StageRequirements requirements in GameConfig.data.STAGES_REQUIREMENTS)
            {
                string stageName = requirements.stageName;
                bool isStageLoading = AssetBundleManager.instance.isStageCurrentlyLoading(getRequirementsForStage(stageName));
                lobbyGUI.setStageDownloadStatus(stageName, isStageLoading);
            }

            if (LobbyMusic != null)
            {
                SoundManager.sharedManager().crossInBackgroundMusic(LobbyMusic);
            }

            // The collect subscriptions above are in place before this call.
            AppEnvironment.instance.initiateCollectUpdate();

            // The what's-new screen appears when the stored last-played version differs from
            // APP_VERSION and the settings enable it; hasSeenWhatsNew is called right after
            // showing it.
            if (!player.getLastPlayedVersion().Equals(GameConfig.data.APP_VERSION) && lobbyStageSettings.hasWhatsNewScreen)
            {
                displayWhatsNewScreen();
                player.hasSeenWhatsNew();
            }
            // Subscribes to onSuccess before requesting from the server, then applies the name the
            // manager holds right away so the GUI has a featured machine before any reply arrives.
            if (GameConfig.data.HAS_FEATURED_MACHINE_FROM_SERVER)
            {
                FeaturedMachineManager.instance.onSuccess += setFeaturedMachineByName;
                FeaturedMachineManager.instance.getFeaturedMachineFromServer(player);
                setFeaturedMachineByName(FeaturedMachineManager.instance.FeaturedMachineName);
            }

            // Run after race setup and the featured machine, because lock state depends on both.
            setupRaceGui ();
            updateLocksState();

            // The indicator keeps showing on each start until collectPressed sets
            // player.seenCollectIndic.
            if (lobbyStageSettings.hasBonusCollectIndication) {
                if (!player.seenCollectIndic)
                {
                    lobbyGUI.showBonusCollectIndiciation(lobbyStageSettings.lobbyTag);
                }
            }

            // Offers a promotion for the lobby-opened placement; if one is shown, it arrives
            // through onShowPromotion subscribed above.
            AdManager.instance.showPromotion(AdManager.OPENED_LOBBY_PLACEMENT);
        }

        /// <summary>
        /// Daily bonus streak rules: zero days means the first visit, so the streak starts at 1.
        /// Last played yesterday adds one day. Last played earlier than yesterday resets the streak
        /// to 1. Last played today changes nothing and shows no bonus.
        /// </summary>
        private void showDailyBonus() {
            // Only calendar dates are compared, so time of day does not count: last played at
            // 23:59 yesterday and opening at 00:01 today still continues the streak.
            bool lastPlayedIsYesterday = player.getLastPlayedDate().Date == DateTime.Today.AddDays(-1).Date; 

            // The zero-days branch is tested first; a last-played date later than today matches no
            // branch, so nothing changes and no bonus is shown.
            if (player.getConcurrentDaysPlayed() == 0)
            {
                player.setConcurrentDaysPlayed(1);
                player.setLastPlayedDate(System.DateTime.Now);
                lobbyGUI.OnShowDailyBonus(lobbyStageSettings.lobbyTag, player);
            }
            else if (lastPlayedIsYesterday)
            {
                player.setConcurrentDaysPlayed(player.getConcurrentDaysPlayed() + 1);
                player.setLastPlayedDate(System.DateTime.Now);
                lobbyGUI.OnShowDailyBonus(lobbyStageSettings.lobbyTag ,player);
            }
            else if (player.getLastPlayedDate().Date < DateTime.Today.AddDays(-1).Date)
            {
                player.setConcurrentDaysPlayed(1);
                player.setLastPlayedDate(System.DateTime.Now);

                lobbyGUI.OnShowDailyBonus(lobbyStageSettings.lobbyTag, player);
            }
        }

        /// <summary>
        /// Seconds accumulated toward the next progressive jackpot tick.
        /// </summary>
        private float jackpotIncreaseTickTimer;

        private void FixedUpdate()
        {
            if (GameConfig.data != null)
            {
                if (GameConfig.data.PROGRESSIVE_JACKPOT_CONFIGURATION.hasProgressiveJackpot)
                {
                    // Inside FixedUpdate, Time.deltaTime returns the fixed timestep. With a
                    // 3-second interval and a 0.02 step, the tick fires once the total passes 3
                    // (strict >), and subtracting the interval keeps the small remainder so ticks
                    // do not drift; at most one tick fires per step.
                    jackpotIncreaseTickTimer += Time.deltaTime;
                    if (jackpotIncreaseTickTimer > GameConfig.data.PROGRESSIVE_JACKPOT_CONFIGURATION.jackpotRiseIntervalSeconds)
                    {
                        jackpotIncreaseTickTimer -= GameConfig.data.PROGRESSIVE_JACKPOT_CONFIGURATION.jackpotRiseIntervalSeconds;
                        // Only GOLD jackpots are raised; any other type in the list is skipped.
                        foreach (ProgressiveJackpotParams jackpotParams in GameConfig.data.PROGRESSIVE_JACKPOT_CONFIGURATION.progressiveJackpots)
                        {
                            eJackpotType jackpotType = jackpotParams.jackpotType;
                            switch (jackpotType)
                            {
                                case eJackpotType.GOLD:
                                    {
                                        // The increment is written to the player's GoldJackpot,
                                        // then the GUI shows the new total.
                                        player.GoldJackpot += jackpotParams.jackpotRisePerTick;
                                        lobbyGUI.SetGoldJackpotText(player.GoldJackpot);
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
        }

        public void setFeaturedMachineByName(string machineName)
        {
            // The GUI also receives updateLocksState as a callback, since the featured machine
            // takes part in isStageLocked.
            lobbyGUI.setFeaturedMachineByName(machineName, updateLocksState);
        }

        private void OnFacebookInsenativePress()
        {
            // Reward scales with level and is fixed before the screen opens: level 12 with a
            // multiplier of 500 gives 6000 coins.
            int coinsCalculation = player.getLevel() * GameConfig.data.FACEBOOK_CONNECT_REWARD_LEVEL_MULTIPLIER;
            FacebookConnectRewardScreen fbscreen = FacebookConnectRewardScreen.Create(player, coinsCalculation);
            // On a successful connect: sync preferences, play the collect sound, credit the coins,
            // refresh the balance, report the login, hide the incentive button and fetch the
            // Facebook details.
            fbscreen.onFacebookConnectDone = delegate ()
            {
                AppEnvironment.instance.syncPlayerPrefs();

                SoundManager sharedManager = SoundManager.sharedManager();
                AudioClip collectsound = ResourceManager.sharedManager.LoadSound("collect", lobbyStageSettings.lobbyTag);
                sharedManager.playEffect(collectsound);

                player.addBalance(coinsCalculation);
                lobbyGUI.setBalance(player.getBalance());
                FacebookManager.instance.reportFBLogin(player);
                lobbyGUI.SetActiveFacebookConnectIncenative(false);
                FacebookManager.instance.getFacebookDetails(player, null);
            };

            // On failure the incentive button is shown again so the player can retry.
            fbscreen.onFacebookConnectFail = delegate ()
            {
                lobbyGUI.SetActiveFacebookConnectIncenative(true);
            };
        }

        public override void open(System.Action onCompletion)
        {
            // Stage entry and exit are the GUI's animation sequences, with the caller's completion
            // passed through.
            lobbyGUI.runStageEnterAnimationSequence(onCompletion);
        }
        public override void close(System.Action onCompletion)
        {
            lobbyGUI.runStageExitAnimationSequence(onCompletion);
        }


        public override void setStageTransitionButtonsEnabledStatus(bool isEnabled)
        {
            // Enables or disables the GUI's stage buttons during stage transitions.
            lobbyGUI.setStagesButtonEnabledStatus(isEnabled);
        }

        private void OnInterstitalShwon()
        {
            // Interstitial visibility is tracked in the blocking list; onShowNetworkInterstital
            // raises the events that reach these two handlers.
            blockingWindowsOpenFlags.Add(INTERSTITIAL_WINDOW_OPEN_STRING);
        }

        private void OnInterstitialClosed()
        {
            blockingWindowsOpenFlags.Remove(INTERSTITIAL_WINDOW_OPEN_STRING);
        }

        void onSpecialGift(SpecialGift specialGift)
        {
            // Loads the prefab first and instantiates it only once the gift's texture has loaded;
            // the reward is applied in Show's callback, or directly in the error callback without
            // any screen, so the player gets coins, levels and premium coins either way.
            GameObject specialGiftScreen = ResourceManager.sharedManager.LoadPrefab(unbiffedEndians[893879]);
            specialGift.loadPromotionTexture(
                () =>
                {
                    var screen = GameObject.Instantiate(specialGiftScreen);
                    SpecialGiftScreen specialGiftScript = screen.GetComponent<SpecialGiftScreen>();
                    specialGiftScript.Show(specialGift, () =>
                    {
                        player.addBalance(specialGift.Coins);
                        player.addLevel(specialGift.Levels);
                        player.addPremiumBalance(specialGift.PremiumCoins);
                        lobbyGUI.setLevel(player.getLevel());
                        lobbyGUI.setBalance(player.getBalance());
                        lobbyGUI.setPremiumBalance(player.getPremiumBalance());
                    });
                },
				() => {
				
                    // If an error accurred get the prize anyway
                    player.addBalance(specialGift.Coins);
                    player.addLevel(specialGift.Levels);
                    player.addPremiumBalance(specialGift.PremiumCoins);
                    lobbyGUI.setLevel(player.getLevel());
                    lobbyGUI.setBalance(player.getBalance());
                    lobbyGUI.setPremiumBalance(player.getPremiumBalance());
				});
        }

        /// <summary>
        /// Runs after a server sync and refreshes level, balance, premium balance and progress from
        /// the player, then re-evaluates locks because balance and level may have changed.
        /// </summary>
        void OnSyncFromServer()
        {
            if (lobbyGUI != null)
            {
				lobbyGUI.setLevel (player.getLevel());
				lobbyGUI.setBalance(player.getBalance());
				lobbyGUI.setPremiumBalance(player.getPremiumBalance());
				lobbyGUI.setLevelProgress(player.getLevel(), player.getScore());
				updateLocksState ();
            }
        }

        void onSettingsPress()
        {
            // hasSpecialLobbySettingsScreen picks between the lobby-specific settings screen and
            // the general one; both get the same arguments.
            ISettingsScreen settingsScreen = null;
            if (lobbyStageSettings.hasSpecialLobbySettingsScreen)
                settingsScreen = SettingsScreen.CreateLobbySettings(lobbyStageSettings.lobbyTag, player.getDeviceId(), gameObject, player, lobbyStageSettings.hasWhatsNewScreen);
            else
                settingsScreen = SettingsScreen.Create(lobbyStageSettings.lobbyTag, player.getDeviceId(), gameObject, player, lobbyStageSettings.hasWhatsNewScreen);

            // The settings flag is added once the screen exists and removed in OnCloseAction; the
            // result of Remove is not used.
            blockingWindowsOpenFlags.Add(SETTINGS_WINDOW_OPEN_STRING);
            settingsScreen.OnCloseAction = () => {
                bool SettingsWasOpen = blockingWindowsOpenFlags.Remove(SETTINGS_WINDOW_OPEN_STRING);
            };

            AnalyticsManager.sharedManager().reportEvent(unbiffedEndians[2843142], null);
        }

        void onShowPromotion(IPromotionData data, string placement)
        {
            // Once the launcher has created the screen, the IPromotionScreen component is fetched
            // and texture loading starts: on success the promotion is logged, reported to
            // analytics and built from the texture, and on failure the screen is closed.
            var screenLauncher = new ScreenLauncher(data.prefabName, lobbyStageSettings.lobbyTag, (screen) => {

                IPromotionScreen m_promotionScreen = (screen.gameObject.GetComponent(typeof(IPromotionScreen)) as IPromotionScreen);

                data.loadPromotionTexture((texture) => {
                    // Texrure is loaded
                    LogManager.sharedManager.Log(unbiffedEndians[184946] + data.promotionName);
                    AnalyticsManager.sharedManager().reportEvent(unbiffedEndians[184965] + data.promotionName, null);
                    m_promotionScreen.Construct(texture, data, player);
                },
                () => {
                    m_promotionScreen.Close();
                });

                // The reward handler depends on promotionType: single pack purchase, Facebook
                // connect or email submit; any other type gets no handler from here.
                if (data.promotionType.Equals(SinglePackScreen.PROMOTION_TYPE))
                {
					((m_promotionScreen as SinglePackScreen).onPurchase) = ((pack, reciept, saleId) =>
                    {
                        // Forwards the purchase together with the placement this promotion was
                        // shown for, so the purchase report carries it.
                        onPurchaseSinglePackScreen(pack, reciept, placement, saleId);
                    });
                }
                else if (data.promotionType.Equals(FacebookPromotionScreen.PROMOTION_TYPE))
                {
					(m_promotionScreen as FacebookPromotionScreen).onFacebookConnectDone = onFacebookConnectFBPromotionScreen;
                }
                else if (data.promotionType.Equals(EmailPromotionScreen.PROMOTION_TYPE))
                {
					(m_promotionScreen as EmailPromotionScreen).onSubmittedEmail = onEmailPromotionScreen;

                }
            });

            // Launched with an empty completion; all setup happens in the constructor's callback.
            screenLauncher.Launch(() =>
            {
            });
        }

        /// <summary>
        /// called when The connect with facebook screen ended with connection success.
        /// rewards the player with the given coins and premium coins
        /// </summary>
        void onFacebookConnectFBPromotionScreen(long coins, long premiumCoins)
        {
            // update lobby GUI
            SoundManager sharedManager = SoundManager.sharedManager();
            // Coins are always credited and the balance refreshed; premium coins are added and
            // shown only when positive.
            AudioClip collectsound = ResourceManager.sharedManager.LoadSound("collect", lobbyStageSettings.lobbyTag);
            sharedManager.playEffect(collectsound);

            player.addBalance(coins);
            lobbyGUI.setBalance(player.getBalance());

            if (premiumCoins > 0)
            {
                player.addPremiumBalance(premiumCoins);
                lobbyGUI.setPremiumBalance(player.getPremiumBalance());
            }
        }

        /// <summary>
        /// called when the 'single pack' screen was closed with purchase success.
        /// delivers the amount of coins purchased to player's balance
        /// </summary>
        void onPurchaseSinglePackScreen(CoinPackData pack, string reciept, string placement, string saleId)
        {
            // update lobby GUI
            SoundManager sharedManager = SoundManager.sharedManager();
            AudioClip collectsound = ResourceManager.sharedManager.LoadSound("collect", lobbyStageSettings.lobbyTag);
            sharedManager.playEffect(collectsound);

            // The balance receives pack.totalCoins, premium coins are credited separately when
            // positive, and the purchase is reported only after crediting.
            player.addBalance(pack.totalCoins);
            lobbyGUI.setBalance(player.getBalance());

            long premiumCoins = pack.premiumCoins;
            if (premiumCoins > 0)
            {
                player.addPremiumBalance(premiumCoins);
                lobbyGUI.setPremiumBalance(player.getPremiumBalance());
            }

            // report the purchasing and transactionop
            CoinStoreManager.ReportPurchase(player, pack, reciept, CoinStoreManager.SINGLE_PACK_SOURCE, placement, saleId);
        }

        /// <summary>
        /// called when Email was typed in the promotion screen
        /// </summary>
        void onEmailPromotionScreen(long coins, long premiumCoins)
        {
            // update lobby GUI
            SoundManager sharedManager = SoundManager.sharedManager();
            // Same crediting as the Facebook promotion reward: coins always, premium coins only
            // when above zero.
            AudioClip collectsound = ResourceManager.sharedManager.LoadSound("collect", lobbyStageSettings.lobbyTag);
            sharedManager.playEffect(collectsound);

            player.addBalance(coins);
            lobbyGUI.setBalance(player.getBalance());

            if (premiumCoins > 0)
            {
                player.addPremiumBalance(premiumCoins);
                lobbyGUI.setPremiumBalance(player.getPremiumBalance());
            }

        }

        void onShowNetworkInterstital(Texture2D texture, InterstitialData ad){
			// The screen comes from the launcher; invoking AdManager's onInterstitialShow reaches
			// OnInterstitalShwon here and adds the interstitial flag, and the screen's OnClose
			// later raises onInterstitialClosed, which removes it. The null checks skip events
			// with no subscribers.
			ScreenLauncher screenLauncher = new ScreenLauncher(unbiffedEndians[401619], lobbyStageSettings.lobbyTag, (screen)=>{
				InterstitialScreen specScreen = screen.GetComponentInParent<InterstitialScreen>();
                specScreen.loadInterstitial(texture, ad, player);

                if (AdManager.instance.onInterstitialShow != null)
                {
                    AdManager.instance.onInterstitialShow();
                }

                specScreen.OnClose = () => {
                    if (AdManager.instance.onInterstitialClosed != null)
                    {
                        AdManager.instance.onInterstitialClosed();
                    }
                };

                // Reports the impression for the ad's placement with the MELRIRIA source.
                InterstitialManager.sharedManager().reportInterstitialShown(player, ad.placement, InterstitialManager.InterstitialSource.MELRIRIA);
            });

            screenLauncher.Launch(() =>
            {
            });
        }

        /// <summary>
        /// Shows the sale promo with the given texture and adds its blocking flag at once; the flag
        /// is removed only by onSalePromoClosed.
        /// </summary>
        void onSalePromoDisplay(Texture2D texture)
        {
            LogManager.sharedManager.Log(unbiffedEndians[2919962]);
            GameObject salePromoPrefab = ResourceManager.sharedManager.LoadPrefab(unbiffedEndians[400800], lobbyStageSettings.lobbyTag);
            GameObject salePromo = GameObject.Instantiate(salePromoPrefab);
            SalePromoScreen salePromoScript = salePromo.GetComponent<SalePromoScreen>();
            salePromoScript.loadImage(texture);

            blockingWindowsOpenFlags.Add(SALE_PROMO_OPEN_STRING);
            AnalyticsManager.sharedManager().reportEvent(unbiffedEndians[894510], null);

            salePromoScript.onSalePromoBuy = (salePromoScreen) =>
            {
                // Buying from the promo while a coin store is already open only logs an error, so
                // no second store is opened.
                if (CoinStoreManager.instance.isCoinStoreOpen)
                {
                    LogManager.sharedManager.LogError(unbiffedEndians[894557]);
                    return;
                }

                AnalyticsManager.sharedManager().reportEvent(unbiffedEndians[894568], null);
                // If the manager returns no store, nothing is hooked and the promo stays open.
                var store = tryOpenCoinStore(StoreCurrencyType.COINS);

                if (store != null)
                {
                    // When the store opened from the promo closes, the promo is closed as well, so
                    // both blocking flags get cleared.
                    store.onCoinStoreClosed += () => { salePromoScript.onClose(); };
                }
            };

            salePromoScript.onSalePromoClosed = () =>
            {
                bool wasOpen = blockingWindowsOpenFlags.Remove(SALE_PROMO_OPEN_STRING);
            };
        }

        void collectChange(string newCollectString, bool canCollect)
        {
            lobbyGUI.setCollectState(canCollect, newCollectString);
        }

        /// <summary>
        /// Besides the lobby's own indicator, the state is passed to the collect button of the last
        /// opened coin store when it has a CoinStoreCollectComponent.
        /// </summary>
        void onCoinStoreCollectChange(string newCollectString, bool canCollect)
        {
            lobbyGUI.setCoinStoreCollectState(canCollect, newCollectString, player.hasTakenCoinStoreBonus);
            if (currentCollectButton != null)
            {
                CoinStoreCollectComponent collectComponent = currentCollectButton.GetComponent<CoinStoreCollectComponent>();
                if (collectComponent != null)
                {
                    collectComponent.onStateChange(canCollect);
                }
            }
        }

        void collectPressed()
        {
            // Nothing happens unless AppEnvironment says a collect is available.
            if(AppEnvironment.instance.canCollect())
            {
                AppEnvironment.instance.Collect();

                SoundManager sharedManager = SoundManager.sharedManager();
                AudioClip collectsound = ResourceManager.sharedManager.LoadSound("collect", lobbyStageSettings.lobbyTag);
                sharedManager.playEffect(collectsound);
				lobbyGUI.setBalance(player.getBalance(), 2f);
                lobbyGUI.shootCoinsAnimation();

                // The first successful collect removes the bonus indicator and sets
                // seenCollectIndic, so Start does not show it again.
                if (lobbyStageSettings.hasBonusCollectIndication)
                {
                    if (!player.seenCollectIndic)
                    {
                        lobbyGUI.destroyBonusCollectIndiciation();
                        player.seenCollectIndic = true;
                    }
                }
            }
        }

        void onCoinstoreCollectPress()
        {
            // Hides the store's collect indication and animates coins from coinStorePos, which
            // tryOpenCoinStore recorded when the store opened.
            if (AppEnvironment.instance.canCollectCoinStoreBonus())
            {
                lobbyGUI.disableCoinStoreCollectIndication();
                AppEnvironment.instance.CollectCoinStoreBonus();
                SoundManager sharedManager = SoundManager.sharedManager();
                AudioClip collectsound = ResourceManager.sharedManager.LoadSound("collect", lobbyStageSettings.lobbyTag);
                sharedManager.playEffect(collectsound);
				lobbyGUI.setBalance(player.getBalance(), 2f);
                lobbyGUI.shootCoinsAnimationFromPosition(coinStorePos);
            }
        }

        /// <summary>
        /// Returns the store screen, or null when the manager provides none; callers may attach
        /// more close handlers to the returned store.
        /// </summary>
        ICoinStoreScreen tryOpenCoinStore(StoreCurrencyType currencyType = StoreCurrencyType.COINS)
        {
            var coinStore = CoinStoreManager.instance.getCoinStore(lobbyStageSettings.lobbyTag, gameObject, currencyType);
            if (coinStore != null)
            {
                // AddCoinStoreObject
                CoinStoreCollectComponent collectComponent = coinStore.getCoinstoreScreenObject().GetComponent<CoinStoreCollectComponent>();
                if (collectComponent != null) {
                    currentCollectButton = collectComponent.gameObject;

                    collectComponent.setCollectState(AppEnvironment.instance.canCollectCoinStoreBonus(), player.hasTakenCoinStoreBonus);
                    collectComponent.setCollectAmount(AppEnvironment.instance.getCollectCoinStoreAmount());
                    collectComponent.onCollect += onCoinstoreCollectPress;
                    coinStorePos = collectComponent.collectButton.transform.position;
                }

                AnalyticsManager.sharedManager().reportEventWithStandardParameters(unbiffedEndians[893772]);

                // The coin store flag is added only when a store was returned and removed by the
                // onCoinStoreClosed handler below.
                blockingWindowsOpenFlags.Add(COIN_STORE_OPEN_STRING);
                // onStorePurchase is assigned, replacing any earlier handler, while
                // onCoinStoreClosed below is added to with +=.
                coinStore.onStorePurchase = (pack, reciept) =>
                {
                    // Animations play only for the nonzero parts of the pack, while the balance
                    // always receives pack.totalCoins and the premium balance pack.premiumCoins,
                    // followed by the purchase report with the store type as source.
                    if (0 < pack.premiumCoins)
                        lobbyGUI.shootPremiumCoinsAnimationFromPosition(coinStore.PurchasedItemPosition);
                    if (0 < pack.coins)
                        lobbyGUI.shootCoinsAnimationFromPosition(coinStore.PurchasedItemPosition);
                    player.addBalance(pack.totalCoins);
                    lobbyGUI.setBalance(player.getBalance());
                    player.addPremiumBalance(pack.premiumCoins);
                    lobbyGUI.setPremiumBalance(player.getPremiumBalance());

                    CoinStoreManager.ReportPurchase(player, pack, reciept, coinStore.type.ToString(), unbiffedEndians[893631], CoinStoreManager.instance.coinStoreSaleId);
                };

                coinStore.onCoinStoreClosed += () =>
                {
                    bool wasOpen = blockingWindowsOpenFlags.Remove(COIN_STORE_OPEN_STRING);
                };
            }

            return coinStore;
        }

        void onOpenCoinStore()
        {
            var coinStore = tryOpenCoinStore(StoreCurrencyType.COINS);
        }

        void OnOpenPremiumStore()
        {
            tryOpenCoinStore(StoreCurrencyType.PREMIUM_COINS);
        }

        public override void setPlayer(Player player)
        {
            // Stores the player and pushes stage requirements and starting values to the GUI,
            // using the immediate setters for the balances.
            this.player = player;

            lobbyGUI.setStagesRequirements(GameConfig.data.STAGES_REQUIREMENTS);

            lobbyGUI.setBalanceImmediate(player.getBalance());
            lobbyGUI.setPremiumBalanceImmediate(player.getPremiumBalance());

            lobbyGUI.setLevelProgress(player.getLevel(), player.getScore());
            lobbyGUI.setLevel(player.getLevel());
        }

        public override string getStageName()
        {
            // The lobby's stage name is its configured tag.
            return lobbyStageSettings.lobbyTag;
        }

        public override void setOpenTriggerType(StageOpenTriggerType openTriggerType)
        {
            lobbyGUI.setStageOpenTriggerType(openTriggerType);
        }

        // Returns the requirements for a specific stage
        private StageRequirements getRequirementsForStage(string stageName)
        {
            foreach (StageRequirements requirements in GameConfig.data.STAGES_REQUIREMENTS)
            {
                if (requirements.stageName.Equals(stageName))
                {
                    return requirements;
                }
            }
            LogManager.instance.LogError(string.Format(unbiffedEndians[781887], stageName));
            return null;
        }

        // Open the stage from the lobby
        // This occur when pressing the lobby image button
        // The stage will open only if the conditions are met
        protected void onMachinePress(string machine)
        {
            // The opener decides whether to download or open the machine and reports back through
            // the callbacks passed in Start.
            m_stageOpener.startOpenStageRequest(machine, player);
        }

        void moreGamesPressed()
        {
            // AdManager loads the more-games content, then calls onMoreGamesNativeAdsload with the
            // textures.
            AdManager.instance.showMoreGames(onMoreGamesNativeAdsload);
        }

        void onMoreGamesNativeAdsload(Texture2D background, List<Texture2D> textures)
        {
            ScreenLauncher screenLauncher = new ScreenLauncher(unbiffedEndians[45850], lobbyStageSettings.lobbyTag, (screen) =>
            {
                MoreGamesScreen moreGamesScreen = screen.GetComponentInParent<MoreGamesScreen>();
                List<MoreGamesTileData> tiles = AdManager.instance.getMoreGamesTilesList();
                moreGamesScreen.loadMoreGames(tiles, textures, background);

                // The more-games flag is added once the screen is built and removed in its
                // OnClose.
                blockingWindowsOpenFlags.Add(MORE_GAMES_WINDOW_OPEN_STRING);
                moreGamesScreen.OnClose = () =>
                {
                    blockingWindowsOpenFlags.Remove(MORE_GAMES_WINDOW_OPEN_STRING);
                };
            });

            screenLauncher.Launch(() =>
            {
            });
        }

        /// <summary>
        /// Local downloads always open. Remote ones open only when the public switch is on, no
        /// blocking window is listed and the GUI agrees for that stage; with a coin store open,
        /// Count is 1 and the stage stays closed.
        /// </summary>
        bool shouldOpenStageAfterDownload(AssetBundleManager.DownloadCompletionInfo downloadInfo)
        {
            if (!downloadInfo.localDownload)
            {
                return shouldEnterStageAfterDownload && blockingWindowsOpenFlags.Count == 0 && lobbyGUI.ShouldEnterStageAfterDownload(downloadInfo.stageName);
            }
            else
            {
                return true;
            }
        }

		void onRaceEnd()
        {

		}

        void openStage(string stageName)
        {
            // The guard lets the stage open only once per lobby instance, since enteringStage is
            // set in the animation callback.
            if (!enteringStage)
            {
				lastStageScene = stageName;
                AdManager.instance.startTransition();

                // UI is disabled and the ad transition started before the launch animation; the
                // lobby's music is faded out only after it ends.
                lobbyGUI.SetUIStatus(false);
                lobbyGUI.runStageLaunchAnimationSequence(stageName, () =>
                {
                    if (LobbyMusic != null)
                    {
                        if (LobbyMusic != null)
                        {
                            SoundManager.sharedManager().fadeOutSecondryBackgroundMusic();
                            // Cleared so the fade happens only once for this instance.
                            LobbyMusic = null;
                        }
                    }

                    // Race data is handed over only when a race was set up.
                    if (DATA != null)
                    {
                        AppEnvironment.instance.setPendingStageData(stageName, DATA);
                    }

                    m_stageOpener.openStage(stageName);

                    // this flag would be on so that player wont be able to spam the stage-entering feature
                    enteringStage = true;
                });
            }
        }

        void onStageDownloadStarted(string stageName)
        {
            AdManager.instance.showPromotion(AdManager.STARTED_DOWNLOADING_MACHINE_PLACEMENT);
            lobbyGUI.onStageDownloadStarted(stageName);
        }

        void onDownloadProgressChange(string stageName, float progress)
        {
            lobbyGUI.setStageDownloadProgress(stageName, progress);
        }

        void onDownloadCompleted(string stageName, bool downloadSucceeded, string downloadInfo)
        {
            // Unloads bundles first, keeping those of the downloaded stage and of lastStageScene,
            // then reports the result to the GUI.
            unloadOtherLoadedBundles(stageName, lastStageScene);
            lobbyGUI.onStageDownloadCompleted(stageName, downloadSucceeded, downloadInfo);
        }

        void OnDisable()
        {
            // Undoes the Start subscriptions and stops settings updates; OnDestroy repeats most of
            // these removals.
            AppSettingsManager.Instance.ShouldUpdate = false;
            LogManager.sharedManager.Log(unbiffedEndians[2928154]);
            // AdManager is left alone once its wasDestroyed flag is set.
            if (!AdManager.wasDestroyed)
            {
                AdManager.instance.onShowNetworkInterstital -= onShowNetworkInterstital;
                AdManager.instance.onSalePromoDisplay -= onSalePromoDisplay;
                AdManager.instance.onInterstitialShow -= OnInterstitalShwon;
                AdManager.instance.onInterstitialClosed -= OnInterstitialClosed;
                AdManager.instance.onShowPromotion -= onShowPromotion;
            }
            if (player != null)
            {
                player.onBalanceChanged -= updateLocksState;
            }

            AppEnvironment.instance.onCollectChange -= collectChange;
            AppEnvironment.instance.onCoinStoreCollectChange -= onCoinStoreCollectChange;
            AppEnvironment.instance.onSpecialGift -= onSpecialGift;
            AppEnvironment.instance.onSyncedFromServer -= OnSyncFromServer;
            m_stageOpener.Unsubscribe();
        }

        void onChapterReplace(string nextChapterSceneName)
        {
            // Replaces the scene directly if the chapter's bundles are loaded; otherwise the GUI
            // is marked as downloading only when a real download is needed, and the bundles are
            // requested in either case.
            StageRequirements requirements = getRequirementsForStage(nextChapterSceneName);
            // Only replace chapter if it is available and loaded
            // If not loaded, use the asset bundle manager to load it first
            if (AssetBundleManager.instance.isStagesAssetBundleLoaded(requirements))
            {
                // Replace the current stage with the stage scene
                AppEnvironment.instance.ReplaceCurrentStageWithStageScene(nextChapterSceneName, true, null);
            }
            else
            {
                if (AssetBundleManager.instance.needToDownloadStage(requirements))
                {
                    lobbyGUI.onStageDownloadStarted(nextChapterSceneName);
                }

                AssetBundleManager.instance.DownloadAssetBundlesForStage(requirements);
            }
        }

        void OnDestroy()
        {
            // Removes the remaining GUI, race, player, environment, ad and featured-machine
            // handlers added in Start and setupRace.
            lobbyGUI.OnMachinePress -= onMachinePress;
            lobbyGUI.OnOpenStore -= onOpenCoinStore;
            lobbyGUI.OnFacebookPress -= OnFacebookInsenativePress;

            // raceManager stays null when the lobby has no race.
            if (raceManager != null)
            {
                raceManager.onRaceStateChange -= onRaceStateChange;
                raceManager.onRaceInfoPollingSuccess -= onRaceInfoPollingSuccess;
                raceManager.timeUpdateEvent -= updateRaceTimer;
                raceManager.raceTimeOverEvent -= onRaceTimeOver;
                raceManager.gotNoRaceResponse -= onNoRaceResponse;
            }

            if (player != null)
            {
                player.onBalanceChanged -= updateLocksState;
            }

            // Checks the same HAS_LOBBY flag that guarded the subscription in Start.
            if (GameConfig.data.HAS_LOBBY)
            {
                AppEnvironment.instance.onCollectChange -= collectChange;
                AppEnvironment.instance.onCoinStoreCollectChange -= onCoinStoreCollectChange;
            }

            if (!AdManager.wasDestroyed)
            {
                AdManager.instance.onInterstitialShow -= OnInterstitalShwon;
                AdManager.instance.onInterstitialClosed -= OnInterstitialClosed;
                AdManager.instance.onShowNetworkInterstital -= onShowNetworkInterstital;
                AdManager.instance.onSalePromoDisplay -= onSalePromoDisplay;
                AdManager.instance.onShowPromotion -= onShowPromotion;
            }

            lobbyGUI.OnCollectPress -= collectPressed;
            lobbyGUI.OnSettingsPress -= onSettingsPress;
            lobbyGUI.OnMoreGamesPress -= moreGamesPressed;
            lobbyGUI.OnChapterReplace -= onChapterReplace;
            AppEnvironment.instance.onSpecialGift -= onSpecialGift;
			AppEnvironment.instance.onSyncedFromServer -= OnSyncFromServer;

            if (GameConfig.data.HAS_FEATURED_MACHINE_FROM_SERVER)
            {
                // Skips the featured-machine manager once its wasDestroyed flag is set.
                if (!FeaturedMachineManager.wasDestroyed)
                {
                    FeaturedMachineManager.instance.onSuccess -= setFeaturedMachineByName;
                }
            }

            m_stageOpener.Unsubscribe();
        }

        private void updateLocksState()
        {
            // Recomputes and applies the lock for every configured stage; isStageLocked may
            // persist unlocks along the way.
            List<StageRequirements> stagesRequirements = GameConfig.data.STAGES_REQUIREMENTS;
            foreach (StageRequirements requirements in stagesRequirements)
            {
                updateLockStateMachine(requirements.stageName, isStageLocked(requirements));
            }
        }

        private void updateLockStateMachine(string machineName, bool isStageLocked)
        {
            lobbyGUI.setStageLockState(machineName, isStageLocked);
        }

        /// <summary>
        /// Checks run in order: race machines when a race is enabled, otherwise the featured
        /// machine; then the preferences marker; then LobbyPersistentData; then balance and level.
        /// The first check that passes unlocks.
        /// </summary>
        private bool isStageLocked(StageRequirements requirements)
        {
            string unlockedStage = unbiffedEndians[894693];
            // While a race is enabled, the featured-machine check is skipped, so a featured
            // machine outside the race falls through to the later checks.
            if (raceManager != null && raceManager.isRaceEnabled)
            {
                if (raceManager.raceMachines != null)
                {
                    if (raceManager.raceMachines.Contains(requirements.stageName))
                    {
                        return false;
                    }
                }
            }
            else if (PlayerPreferencesWriter.HasKey(FEATURED_MACHINE_STRING))
            {
                string featuredMachine = PlayerPreferencesWriter.GetString(FEATURED_MACHINE_STRING);
                if (featuredMachine.Equals(requirements.stageName))
                {
                    return false;
                }
            }

            // if the stage is already marked as 'unlocked', open it
            if (PlayerPreferencesWriter.HasKey(STAGE_UNLOCKED_STRING + requirements.stageName))
            {
                // Unlocked only when the stored value equals the unlockedStage string; any other
                // value falls through to the later checks.
                string isUnlocked = PlayerPreferencesWriter.GetString(STAGE_UNLOCKED_STRING + requirements.stageName);
                if (isUnlocked.Equals(unlockedStage))
                {
                    return false;
                }
            }

            // For an already open stage with a requiredBalance above zero, the preferences marker
            // is written too, so the earlier key check answers on later calls.
            if (LobbyPersistentData.instance.IsStageOpen(requirements.stageName))
            {
                if (requirements.requiredBalance > 0)
                {
                    StageUnlock.setStageUnlockedToPlayerPreferences(requirements.stageName);
                }

                return false;
            }

            // If the player passes the level + balance for this stage, set it as unlocked
            if (player.getBalance() >= requirements.requiredBalance && player.getLevel() >= requirements.requiredLevel)
            {
                LobbyPersistentData.instance.SetStageUnlocked(requirements.stageName);
                if (requirements.requiredBalance > 0)
                {
                    StageUnlock.setStageUnlockedToPlayerPreferences(requirements.stageName);
                }
                return false;
            }

            return true;
        }

        void displayWhatsNewScreen()
        {
            // Loads the what's-new prefab with the lobby tag and instantiates it; nothing else is
            // wired to the screen.
            GameObject promotionScreen = ResourceManager.sharedManager.LoadPrefab(unbiffedEndians[895008], lobbyStageSettings.lobbyTag);
            GameObject screen = GameObject.Instantiate(promotionScreen);
        }

        /// <summary>
        /// The reward is already credited in onRaceRewardResponse, so each of the screen's
        /// callbacks only refreshes the shown balance, and collect also animates coins from the
        /// collect button.
        /// </summary>
        void displayCompetitionWinScreen(string title, string text, string reward)
        {
            GameObject winScreen = ResourceManager.sharedManager.LoadPrefab(unbiffedEndians[895024]);
            GameObject screen = GameObject.Instantiate(winScreen);
            ICompetitionWinScreen win_screen = screen.GetComponent<ICompetitionWinScreen>();
            win_screen.Create(title, text, reward);
            win_screen.OnClose = () =>
            {
                lobbyGUI.setBalance(player.getBalance());
            };
            win_screen.OnCollect = () =>
            {
                lobbyGUI.shootCoinsAnimationFromPosition(win_screen.CollectButtonPosition);
                lobbyGUI.setBalance(player.getBalance());
            };
            win_screen.OnCollectShare = () =>
            {
                lobbyGUI.setBalance(player.getBalance());
            };
        }

        void unloadOtherLoadedBundles(string downloadedStage, string currentLoadingStage)
        {
            // An empty or null stage name gives null requirements, which protect no bundle; if
            // both names are empty, every loaded bundle is unloaded.
            StageRequirements downloadRequirements = string.IsNullOrEmpty(downloadedStage) ? null : GameConfig.data.getStageRequirements(downloadedStage);
            StageRequirements currentStageRequirements = string.IsNullOrEmpty(currentLoadingStage) ? null : GameConfig.data.getStageRequirements(currentLoadingStage);

            // double list, because we extract elements during iteration
            List<string> loadedBundles = new List<string>(AssetBundleManager.instance.loadedAssetBundles.Keys);

            foreach (string bundle in loadedBundles)
            {
                // A bundle is kept when either stage's requiredAssetBundles contains it.
                bool requiredByDownloadedStage = downloadRequirements != null && downloadRequirements.requiredAssetBundles.Contains(bundle);
                bool requiredByCurrentStage = currentStageRequirements != null && currentStageRequirements.requiredAssetBundles.Contains(bundle);

                bool isRequired = requiredByDownloadedStage || requiredByCurrentStage;

                if (!isRequired)
                {
                    AssetBundleManager.instance.UnloadAssetBundle(bundle, unbiffedEndians[214300]);
                }
            }
        }

        void setupRace()
        {
            // managerExists stays true only when no object is found and createRace builds a new
            // manager, and only in that case is StartPollingInfo called here.
            bool managerExists = true;
            if (lobbyStageSettings.hasRace)
            {
                // Looks up an existing race manager object by its name from unbiffedEndians; if
                // one is found, its RaceManager component is reused.
                GameObject raceManagerObject = GameObject.Find(unbiffedEndians[894786]);
                if (raceManagerObject == null)
                {
                    raceManager = RaceManager.createRace(player, lobbyStageSettings.lobbyTag);
                }
                else
                {
                    managerExists = false;
                    raceManager = raceManagerObject.GetComponent<RaceManager>();
                }

                // Handlers are attached in both cases, and OnDestroy removes them from the same
                // raceManager.
                raceManager.onRaceInfoPollingSuccess += onRaceInfoPollingSuccess;
                raceManager.timeUpdateEvent += updateRaceTimer;
                raceManager.raceTimeOverEvent += onRaceTimeOver;
                raceManager.onRaceStateChange += onRaceStateChange;
                raceManager.gotNoRaceResponse += onNoRaceResponse;
                if (managerExists)
                {
                    raceManager.StartPollingInfo();
                }
                // Race data for stage handoff is built, then a pending race reward is checked and
                // passed to onRaceRewardResponse.
                DATA = new RaceStageData(raceManager);
                raceManager.checkForReward(onRaceRewardResponse);
            }
        }

        void onCompetitionInfoPressed()
        {
            // Presses are ignored while a resume repoll is in progress.
            if (repollForRaceInfo)
            {
                return;
            }

            // With an enabled and connected race, an existing leaderboard is reopened and
            // refreshed; otherwise a new one is created from the prefab and registered on the race
            // GUI.
            if (raceManager != null && raceManager.isRaceEnabled && raceManager.isRaceConnected)
            {
                IRaceLobbyGUI raceLobby = (IRaceLobbyGUI)lobbyGUI.gameObject.GetComponent(typeof(IRaceLobbyGUI));
                if (raceLobby != null)
                {
                    leaderboard = raceLobby.raceLeaderboard;
                    if (leaderboard != null)
                    {
                        leaderboard.GetComponent<RaceLeaderboardScript>().setLobbyStateOpen();
                        leaderboard.GetComponent<RaceLeaderboardScript>().onRaceInfoPollingSuccess();
                    }
                    else
                    {
                        GameObject raceLeaderboardPrefab = ResourceManager.sharedManager.LoadPrefab(unbiffedEndians[894067], lobbyStageSettings.lobbyTag);
                        leaderboard = GameObject.Instantiate(raceLeaderboardPrefab);
                        // The new leaderboard is anchored to the main camera, parented to the
                        // lobby and moved 2 units back on z.
                        leaderboard.GetComponent<tk2dCameraAnchor>().AnchorCamera = Camera.main;
                        leaderboard.transform.parent = gameObject.transform;
                        leaderboard.transform.localPosition += new Vector3(0, 0, -2);

                        RaceLeaderboardScript leaderboardScript = leaderboard.GetComponent<RaceLeaderboardScript>();
                        leaderboardScript.setLobbyStateOpen();
                        leaderboardScript.setRaceManager(raceManager);
                        raceLobby.raceLeaderboard = leaderboard;
                    }
                }
            }
            else
            {
                IRaceLobbyGUI raceLobby = (IRaceLobbyGUI)lobbyGUI.gameObject.GetComponent(typeof(IRaceLobbyGUI));
				// Without an active race, the message depends on connection: not active when
				// connected, no connection otherwise; nothing is shown when raceManager is null.
				if (raceManager != null) {
					if (raceManager.isRaceConnected) {
						raceLobby.showRaceNotActive ();
					} else {
						raceLobby.showRaceNoConnection ();
					}
				}
            }
        }

        void onRaceInfoPollingSuccess()
        {
            // A successful poll ends the resume repoll, so timer updates and info presses work
            // again.
            if (repollForRaceInfo)
            {
                repollForRaceInfo = false;
            }
            // The list counts as changed when there is no snapshot, the counts differ, or a
            // snapshot name is missing; order is ignored, so [A,B] to [B,A] is unchanged and [A,B]
            // to [A,C] is changed.
            bool changeMachinesList = false;
            if (machinesRaceInfolist != null)
            {
                if (machinesRaceInfolist.Length == raceManager.raceMachines.Count)
                {
                    foreach (string mach in machinesRaceInfolist)
                    {
                        if (!raceManager.raceMachines.Contains(mach))
                        {
                            changeMachinesList = true;
                            break;
                        }
                    }
                }
                else
                {
                    changeMachinesList = true;
                }
            }
            else
            {
                changeMachinesList = true;
            }


            if (changeMachinesList)
            {
                // Locks are recomputed first, since race machines unlock stages, then the snapshot
                // and the GUI list are refreshed from the same data.
                updateLocksState();
                machinesRaceInfolist = raceManager.raceMachines.ToArray();
                lobbyGUI.setCompetitionMachinesByName(raceManager.raceMachines.ToArray());
            }
            if (leaderboard != null && raceManager.isRaceEnabled)
			{
				leaderboard.GetComponent<RaceLeaderboardScript> ().onRaceInfoPollingSuccess ();
            }
        }

        void updateRaceTimer()
        {
            // Skipped during a resume repoll so the "Connecting" text stays until fresh info
            // arrives.
            if (repollForRaceInfo)
            {
                return;
            }

            // The lobby timer updates only while connected with an enabled race, while the
            // leaderboard timer updates whenever the race is enabled.
            if (raceManager.isRaceConnected)
            {
				if (raceManager.isRaceEnabled) {
                    lobbyGUI.setCompetitionTimeLeft(raceManager.formattedRaceTime);
               }
			}
			if (leaderboard != null && raceManager.isRaceEnabled) {
				leaderboard.GetComponent<RaceLeaderboardScript>().updateRaceTimer();
            }
        }

        void onRaceRewardResponse(long reward, string text)
        {
			// The reward is credited before the win screen opens; the title is null and the amount
			// is shown in numeric format.
			player.addBalance(reward);
			displayCompetitionWinScreen(null, text, Tools.getNumericFormatString(reward));
        }

        void setupRaceGui(string timerText = CONNECT_TIMER_TEXT)
        {
			// Unity's bool conversion on a component is false when it is null or destroyed.
			if(raceManager)
			{
				// An enabled race shows its machines and time and activates the competition
				// display; otherwise it is deactivated and timerText is shown.
				if (raceManager.isRaceEnabled)
				{
                    machinesRaceInfolist = raceManager.raceMachines.ToArray();
					lobbyGUI.setCompetitionMachinesByName(machinesRaceInfolist);
					lobbyGUI.setCompetitionTimeLeft(raceManager.formattedRaceTime);
					lobbyGUI.setCompetitionActive(true);
					return;
				}
			}

            lobbyGUI.setCompetitionActive(false);
			lobbyGUI.setCompetitionTimeLeft(timerText);
        }

        //manage the race state
        void onRaceStateChange(e_raceStates previousState, e_raceStates currentState)
        {

			// From an active race to no race: setupRaceGui first writes "Connecting", and the
			// check right after overwrites it with "No Active Race", so the order of these blocks
			// sets the final text.
			if (previousState.Equals (e_raceStates.CONNECTED_WITH_ACTIVE_RACE_STATE)) 
			{
				if (currentState.Equals (e_raceStates.CONNECTED_WITH_NO_RACE_STATE)) 
				{
					setupRaceGui ();
                    onRaceDisabled ();
                }
			}

            if (currentState.Equals(e_raceStates.CONNECTED_WITH_NO_RACE_STATE))
            {
                lobbyGUI.setCompetitionTimeLeft(NO_ACTIVE_RACE_TIMER_TEXT);
            }

            // On the first connection that finds an active race, the GUI and locks are refreshed
            // and an open leaderboard is told the race started.
            if (previousState.Equals(e_raceStates.FIRST_CONNECTION_STATE))
            {
                if (currentState.Equals(e_raceStates.CONNECTED_WITH_ACTIVE_RACE_STATE))
                {
                    setupRaceGui();
                    updateLocksState();
                    if (leaderboard != null)
                    {
                        leaderboard.GetComponent<RaceLeaderboardScript>().onRaceStart();
                    }
                }
            }

            if (currentState.Equals(e_raceStates.NO_INTERNET_CONNECTION_STATE))
            {
                lobbyGUI.setCompetitionTimeLeft(NO_CONNECTION_TIMER_TEXT);
            }
			// Losing the connection during an active race notifies an open leaderboard.
			if (previousState.Equals (e_raceStates.CONNECTED_WITH_ACTIVE_RACE_STATE)) 
			{
				if (currentState.Equals (e_raceStates.NO_INTERNET_CONNECTION_STATE)) 
				{
					//active race and than disconnect
					if (leaderboard != null) {
                        leaderboard.GetComponent<RaceLeaderboardScript>().handleMidRaceDisconnect();
					}
				}
			}

            //if currentState is to "ACTIVE_RACE" doesn't matter what was the previous state,
            //we should update the UI in any case because it may happend that (for some reason or other) the online race ID 
            //from previoud connection isn't good anymore and the server update user with new race.
            if (currentState.Equals(e_raceStates.CONNECTED_WITH_ACTIVE_RACE_STATE))
            {
                setupRaceGui();
            }
        }

        void onRaceDisabled()
        {
            // Locks are recomputed because race machines no longer unlock stages, and an open
            // leaderboard is notified.
            updateLocksState();
            if (leaderboard != null)
            {
				leaderboard.GetComponent<RaceLeaderboardScript> ().onRaceDisabled ();
            }
        }

        void onRaceTimeOver()
        {
            // The timer shows "No Active Race" instead of the default "Connecting".
            setupRaceGui(NO_ACTIVE_RACE_TIMER_TEXT);
            onRaceDisabled();
        }
		/// <summary>
		/// Set on resume from pause and cleared by a successful poll or a no-race response; while
		/// set, timer updates and competition info presses are ignored.
		/// </summary>
		bool repollForRaceInfo = false;
		void OnApplicationPause(bool isApplicationPaused)
        {

            // The leaderboard is destroyed on pause. Afterwards, Unity's == treats the destroyed
            // object as null, so the next info press builds a new one.
            if (isApplicationPaused)
			{
				if(leaderboard != null)
				{
					Destroy (leaderboard);
				}
            }
            else
            {
				// On resume with a race manager, the timer shows "Connecting" and a manual poll is
				// started.
				if(raceManager != null)
				{
					repollForRaceInfo = true;
					lobbyGUI.setCompetitionTimeLeft(CONNECT_TIMER_TEXT);
					raceManager.pollInfoManualy();

				}
            }
        }

        void onNoRaceResponse()
        {
            // A no-race reply also ends the repoll and shows "No Active Race".
            repollForRaceInfo = false;
            setupRaceGui(NO_ACTIVE_RACE_TIMER_TEXT);
        }
    }

}
