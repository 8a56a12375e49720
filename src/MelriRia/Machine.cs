/*
 * Runs one slot-machine stage as a Unity component. It reads the machine settings, builds a spin
 * service and a MachineView, and turns GUI button events into bets, line choices and spins. Each
 * spin is drawn by the spin service and handed to the view. The view's callbacks (result display,
 * wins, spin start and end, follow-up spin requests, pause spots) come back here to add to the
 * shown win, open win screens, update balances and feed the side-experience displayers. Most win
 * screens pause the view, and the view moves on only when the screen's close action continues it.
 * Pop-ups from promotions, ads and unlocks wait in a queue and open one at a time. Awake must run
 * before Start, which depends on the GUI and settings Awake sets up.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using static OddsData;

namespace MelriRia {
/// <summary>
/// Controller of one machine stage. The attached MachineSettings is read in Awake only for its tag,
/// which is used to load a settings prefab. That prefab's MachineSettings then replaces it for all
/// later use.
/// </summary>
[RequireComponent(typeof(MachineSettings))]
[RequireComponent(typeof(MachineStageSettings))]
public class Machine : AbstractStage {
    /// <summary>
    /// Created in Start: a cascading service for CASCADE machines and a standard one otherwise.
    /// Every spin, bonus, free-spin change, flying-sack result and gamble goes through it. Each
    /// result it returns is passed on to the view.
    /// </summary>
    private ISpinService spinService;
    /// <summary>
    /// Raises the callbacks wired in Start. Most win screens and pop-ups use Pause and Continue
    /// with no key. A keyed pause is released only by a Continue that passes the same key.
    /// </summary>
    private MachineView machineView;
    private MachineSettings machineSettings;
    private MachineData machineData;
    /// <summary>
    /// Set by the spin button and by speed changes during auto spin. It is passed to every
    /// view.show call.
    /// </summary>
    private SPIN_SPEED_SETTINGS chosenSpinSpeed;
    private LineSystem lineSystem;
    /// <summary>
    /// Paylines played when line control is on. Start sets it to the machine's full line count, and
    /// the line buttons keep it between 1 and NUMBER_OF_LINES.
    /// </summary>
    private int activeLines;
    /// <summary>
    /// When false, getLines ignores activeLines and returns the full line count, so the line
    /// buttons have no effect on the bet.
    /// </summary>
    private bool isLineControlEnabled;
    /// <summary>
    /// Keys for keyed pauses. The five-of-a-kind screen uses the scatter key, and the flying sack
    /// uses the transition key. Each is released only by a Continue that passes the same key.
    /// </summary>
    private readonly string PAUSE_SCATTER_WIN_REFERENCE = "scatter_display_reference";
    private readonly string PAUSE_FL_TRANSITION_REFERENCE = "freeSpinsLeft_transition_reference";
    private Player player;
    public MachineGUI machineGUI;
    public GameObject machineGUIPrefab;
    public GameObject Background;
    /// <summary>
    /// Index into the list of possible bets for the player's level, or for the premium balance on
    /// premium machines. getBet turns it into an amount and falls back to 1 when it is out of
    /// range.
    /// </summary>
    private int betIndex;
    /// <summary>
    /// True from performSpin until spinEnded. While it is true, addPauseLauncher does not launch
    /// anything and queued screens wait for a pause spot. A sliding offer created during this time
    /// also starts disabled.
    /// </summary>
    private bool isGameInProgress;
    /// <summary>
    /// Set true when a stop is requested, either by the stop button or by stopping auto spin in the
    /// middle of a spin. Set false when a spin starts or when the view raises onStopSpinAvailable.
    /// spin and Update read it to decide what the spin button does next.
    /// </summary>
    private bool isStopAvailable;
    /// <summary>
    /// Copied from ENABLE_STOP_SPIN in Start and at every spin end. A displayer can clear it during
    /// a chain of follow-up spins. The spin button then stops acting as a stop button until
    /// spinEnded sets it again.
    /// </summary>
    private bool isSpinEndNeeded;
    /// <summary>
    /// Total shown in the win label for the current spin. performSpin resets it to 0. Line wins and
    /// win-screen closes add to it, and a gamble result replaces it outright.
    /// </summary>
    private long winAmountDisplayed;
    /// <summary>
    /// True from the moment DisplayBonus starts the bonus until onBonusEnded runs. closeBonusScreen
    /// ends a bonus only while this is set.
    /// </summary>
    private bool isBonusMode;
    /// <summary>
    /// The last BONUS win received. closeBonusScreen reads its score to end the bonus before it
    /// finishes on its own.
    /// </summary>
    private BonusWin bonusWin;
    private bool isAutoSpinOn;
    /// <summary>
    /// Seconds that Update has added up toward the next jackpot rise. The time past a full interval
    /// carries over to the next one. The machine jackpot block and the progressive jackpot block in
    /// Update both add to this same field.
    /// </summary>
    private float jackpotInterval;
    /// <summary>
    /// Seconds added up toward the next pop-out of the jackpot bar. Used only when the machine
    /// jackpot has shouldPeekJackpot set.
    /// </summary>
    private float jackpotPeekInterval;
    /// <summary>
    /// Read from SHOULD_AUTO_RAISE_BET in Start. processLevel uses it to decide between moving the
    /// bet to the new maximum and only announcing that maximum.
    /// </summary>
    private bool isAutoRaiseBetOn;
    /// <summary>
    /// Position of the coin store's collect button, saved when the store opens.
    /// onCoinstoreCollectPress starts its coin animation from this point.
    /// </summary>
    private Vector3 buyButtonPosition;
    private DebugMenu debugMenu;
    /// <summary>
    /// Screens waiting to be shown. The head stays in the queue while it is on screen and is
    /// removed only when its launcher reports it closed. So a Count of 1 right after Enqueue means
    /// no other pop-up is showing.
    /// </summary>
    private Queue<ScreenLauncher> popUpScreens = new Queue<ScreenLauncher>();
    /// <summary>
    /// Overlay objects keyed by (reel index, row index), so each cell has at most one overlay.
    /// Created in Start, then filled and cleared by setStickyWildEffects.
    /// </summary>
    public Dictionary<Vector2, GameObject> StickyWildSymbols;
    private MachineTableDimensions machineTableSetting;
    /// <summary>
    /// Filled by handleStageData and by Start. This order is the order in which wins, spin start
    /// and end, bet presses, exit prompts and machine exit visit the displayers.
    /// </summary>
    private List<ISideExperienceDisplayer> sideExperienceDisplayers = new List<ISideExperienceDisplayer>();
    private DynamicNoMoreCoins dynamicNoMoreCoins;
    /// <summary>
    /// Null unless the experience-gain effect is enabled. When set, the score label updates from
    /// the animation's callback instead of right away.
    /// </summary>
    private IExperienceGainAnimation experienceGainAnimation;
    /// <summary>
    /// Null unless showLineWinAmount is enabled. When set, line wins reach the win label through
    /// its callback in steps.
    /// </summary>
    private ILineWinGainAnimation lineWinGainAnimator;
    /// <summary>
    /// The pending one-second refresh of the win label, started by each spin. performSpin stops a
    /// pending one before it starts another.
    /// </summary>
    private Coroutine resetWinAmountCoroutine = null;
    /// <summary>
    /// Created by the first sliding-offer promotion and reused after that. performSpin disables it
    /// while a spin runs, and spinEnded enables it again.
    /// </summary>
    private SlidingOffer slidingObject;
    /// <summary>
    /// The collect component's object from the last coin store opened. onCoinStoreCollectChange
    /// passes collect-state changes on to it.
    /// </summary>
    private GameObject coinstorePopupToShow;
    public static readonly string NO_MORE_COINS_TEXT = "Need more coins to keep spinning?";
    public static readonly string NO_MORE_DIAMONDS_TEXT = "Buy diamonds to keep spinning?";
    /// <summary>
    /// Set when a bonus starts. onBonusEnded reports the whole seconds that passed since then.
    /// </summary>
    private DateTime bonusStarTime = new DateTime();
    
    /// <summary>
    /// Start reads this player for bets, jackpots, balances and levels, so it must be set before
    /// Start runs.
    /// </summary>
    public override void setPlayer(Player player){
        this.player = player;
    }
    
    public override string getStageName(){
        return machineSettings.MACHINE_TAG;
    }

    /// <summary>
    /// Uses only challenge data, adding a ChallengeDisplayer whose exit action leaves the stage.
    /// Null data and other data types add nothing. Start passes the base class's stageData here and
    /// handles race data on its own.
    /// </summary>
    public void handleStageData(IStageData stageData) { 
        if (stageData != null && stageData.getStageDataType() == eStageDataType.CHALLENGE_DATA) {
            var currnetChallengeDisplayer = new ChallengeDisplayer((ChallengeConstructorData)stageData, machineSettings.MACHINE_TAG, gameObject,
                () => { ExitStage(); });
            sideExperienceDisplayers.Add(currnetChallengeDisplayer);
        }
    }

    /// <summary>
    /// Called by the view for each win in a result. Every branch except SIDE_EXPERIENCE pauses the
    /// view, hands off to a coroutine whose screen continues it, and returns, so a win is handled
    /// by only one branch. Analytics are reported when the screen starts, not when it closes.
    /// </summary>
    private void onWin(IWin win) {
        if (win.getWinType() == WIN_TYPE.SCATTER) {
            machineView.Pause();
            Coroutine showScatterTask = StartCoroutine(DisplayScatter(win));
            return;
        }
        if (win.getWinType() == WIN_TYPE.BONUS) {
            machineView.Pause();
            bonusWin = (BonusWin)win;
            Coroutine bonusTask = StartCoroutine(DisplayBonus(bonusWin.getBonusScore()));
            return;
        }
        if (win.getWinType() == WIN_TYPE.JACKPOT) {
            machineView.Pause();
            JackpotWin jackpotWin = (JackpotWin)win;
            Coroutine jackpotTask = StartCoroutine(DisplayJackpotWin(jackpotWin));
            Dictionary<string, string> parameters = new Dictionary<string, string>
            {
                {"Amount", jackpotWin.getWinAmount().ToString()},
                {"JackpotType", jackpotWin.JackpotType.ToString()}
            };
            AnalyticsManager.sharedManager().reportEventWithStandardParameters("Jackpot Won", parameters);
            return;

        }
        if (win.getWinType() == WIN_TYPE.MYSTERY_BOX) {
            machineView.Pause();
            MysteryBoxWin mysteryWin = (MysteryBoxWin)win;
            StartCoroutine(DisplayMysteryBoxWin(mysteryWin.getWinAmount()));
            Dictionary<string, string> parameters = new Dictionary<string, string>
            {
                {"Amount", mysteryWin.getWinAmount().ToString()},
            };
            AnalyticsManager.sharedManager().reportEventWithStandardParameters("Mystery Box Win", parameters);
            return;
        }

        if (win.getWinType() == WIN_TYPE.BIG_WIN) {
            machineView.Pause();
            BigWin bwin = (BigWin)win;
            Coroutine bigWinLogic = StartCoroutine(DisplayBigWin(bwin));
            Dictionary<string, string> parameters = new Dictionary<string, string>
            {
                {"Amount", bwin.getWinAmount().ToString()},
            };
            AnalyticsManager.sharedManager().reportEventWithStandardParameters("Big Win", parameters);
            return;
        }

        if (win.getWinType() == WIN_TYPE.LEVEL_UP) {
            machineView.Pause();
            Coroutine levelUpWin = StartCoroutine(DisplayLevelUp(win.getWinAmount()));
            AnalyticsManager.sharedManager().reportEventWithStandardParameters("Level Up");
            return;

        }

        if (win.getWinType() == WIN_TYPE.FLYING_SACK) {
            FlyingSackWin fsWin = (FlyingSackWin)win;
            // The flying sack pauses under its own key. Only the failure path in showFlyingSack or
            // onFlyingSackEnd can release it, because both pass the same key.
            machineView.Pause(PAUSE_FL_TRANSITION_REFERENCE);
            Coroutine FlyingSackRoutine = StartCoroutine(DisplayFlyingSack(win.getWinAmount(), fsWin.getSackWinType()));
            Dictionary<string, string> parameters = new Dictionary<string, string>
            {
                {"Amount", win.getWinAmount().ToString()},
            };
            AnalyticsManager.sharedManager().reportEventWithStandardParameters("Flying Sack Win", parameters);
            return;
        }
        // Side-experience wins do not pause the view unless a displayer claims the win, and each
        // claiming displayer releases its own hold from its own callback. The win-gain and free-spins
        // callbacks are set again on every such win.
        if (win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE) {
            foreach (ISideExperienceDisplayer displayer in sideExperienceDisplayers) {
                // The gain callback is set on every displayer, including those that do not claim
                // this win. Any displayer can add to the shown win through it later.
                displayer.SetOnDisplayWinGain((winGain) => {
                    winAmountDisplayed += winGain;
                    machineGUI.setWinAmount(winAmountDisplayed);
                });
                if (displayer.hasSideExperienceToDisplay(win)) {
                    // Each claiming displayer holds the view under its own key until it answers.
                    string pauseReference = displayer.GetType().Name;
                    machineView.Pause(pauseReference);
                    displayer.DisplaySideExperience(win, isStopAvailable, (winAmount) => {
                        winAmountDisplayed += winAmount;
                        machineGUI.setWinAmount(winAmountDisplayed);
                        machineView.Continue(pauseReference);
                    });
                    // Free-spin changes from a claiming displayer go through UpdateFreeSpinsState.
                    // That refreshes the background, the scatter effect and the free-spin counter
                    // together.
                    displayer.SetOnFreeSpinsUpdate(() => { UpdateFreeSpinsState(); });
                }
            }
        }

    }

    /// <summary>
    /// Returns the background changer on the Background object. Returns null when there is no
    /// Background or it lacks that component, and callers skip the background change on null.
    /// </summary>
    private IBackgroundChanger getIBackgroundChanger() {
        if (Background != null) {
            return ((IBackgroundChanger)Background.GetComponent(typeof(IBackgroundChanger)));
        }
        return null;
    }

    /// <summary>
    /// Waits two seconds, then opens the jackpot screen, whose close continues the paused view. The
    /// amount is added to the shown win right away, not on close. The jackpot that was won is then
    /// reset to its configured start value.
    /// </summary>
    IEnumerator DisplayJackpotWin(JackpotWin jackpot){
        yield return new WaitForSeconds(2.0f);
        AbstractJackpotWinScreen jackpotWinScreen = AbstractJackpotWinScreen.Create(machineSettings.MACHINE_TAG, gameObject, jackpot.getWinAmount(),
            () => { machineView.Continue(); });
        winAmountDisplayed += jackpot.getWinAmount();
        machineGUI.setWinAmount(winAmountDisplayed);
        
        // Repopulate jackpot amounts
        if (machineSettings.data.jackpotConfiguration.hasProgressiveJackpots) {
            ProgressiveJackpotParams[] jackpotConfigs = GameConfig.data.PROGRESSIVE_JACKPOT_CONFIGURATION.progressiveJackpots;
            // Only the tier that was won is reset. For example, a SILVER win sets
            // player.SilverJackpot back to the silver entry's initialJackpot, while bronze and
            // gold keep growing in Update.
            for (int i = 0; i < jackpotConfigs.Length; i++) {
                ProgressiveJackpotParams jackpotConfig = jackpotConfigs[i];
                if (jackpot.JackpotType == jackpotConfig.jackpotType) {
                    switch (jackpotConfig.jackpotType) {
                        case eJackpotType.BRONZE:
                            player.BronzeJackpot = jackpotConfig.initialJackpot;
                            machineGUI.setProgressiveJackpotAmount(jackpotConfig.jackpotType, player.BronzeJackpot);
                            break;
                        case eJackpotType.SILVER:
                            player.SilverJackpot = jackpotConfig.initialJackpot;
                            machineGUI.setProgressiveJackpotAmount(jackpotConfig.jackpotType, player.SilverJackpot);
                            break;
                        case eJackpotType.GOLD:
                            player.GoldJackpot = jackpotConfig.initialJackpot;
                            machineGUI.setProgressiveJackpotAmount(jackpotConfig.jackpotType, player.GoldJackpot);
                            break;
                    }
                }
            }
        }else {
            // Without progressive jackpots, the machine jackpot starts again from initialJackpot
            // and Update keeps raising it from there.
            machineData.Jackpot = machineSettings.JACKPOT_CONFIGURATION.initialJackpot;
        } 
        
        // The jackpot promotion is requested as soon as the screen opens, not after it closes.
        AdManager.instance.showPromotion(AdManager.JACKPOT_WIN_PLACEMENT);
    }
    
    /// <summary>
    /// The screen shows level + 1 because the player is only levelled up by processLevel in the
    /// close action. The reward goes to the balance, not the shown win, and the view continues only
    /// after that.
    /// </summary>
    IEnumerator DisplayLevelUp(long winAmount) {
        UnityEngine.AsyncOperation sceneLoadingOperation = null;
        SoundManager.sharedManager().playLevelUpSound(machineSettings.MACHINE_TAG);
        if (machineSettings.data.useScenesInsteadOfScreens) {
            // When scenes are used, the level-up scene is loaded additively and awaited before the
            // screen is built, so the screen can find its scene content.
            sceneLoadingOperation = Application.LoadLevelAdditiveAsync(LevelUpScreen.LEVEL_UP_SCREEN_SCENE_PACK);
            yield return sceneLoadingOperation;
        }
         
        AbstarctLevelUpScreen.Create(machineSettings.data.useScenesInsteadOfScreens ,player.getLevel() + 1, winAmount, machineSettings.MACHINE_TAG, () =>
        {
            AdManager.instance.ShowInterstitial(AdManager.LEVEL_UP_PALCEMENT, true);
            AdManager.instance.showPromotion(AdManager.LEVEL_UP_PALCEMENT);
            processLevel();
            player.addBalance(winAmount);
            machineGUI.addToDisplayedBalance(winAmount);
            machineView.Continue();
            SoundManager.sharedManager().playSpinSound();
        });       
        yield return null;
    }
    
    /// <summary>
    /// Yields once, then runs showBigWin to the end. The view stays paused until the big-win
    /// screen's close action continues it.
    /// </summary>
    IEnumerator DisplayBigWin(BigWin bigWin) {
        yield return new WaitForSeconds(0);
        yield return StartCoroutine(showBigWin(bigWin.getWinAmount(), bigWin.getBigWinType()));
    }

    /// <summary>
    /// Pauses under the scatter key and releases that key in the screen's onClose. The screen
    /// object is parented to the machine so it is destroyed together with the machine.
    /// </summary>
    IEnumerator DisplayFiveOfAKind() {
        machineView.Pause(PAUSE_SCATTER_WIN_REFERENCE);
        yield return new WaitForSeconds(0);
        GameObject ofAKindPrefab = ResourceManager.sharedManager.LoadPrefab(machineSettings.data.fiveOfAKindPrefabName, machineSettings.MACHINE_TAG);
        GameObject ofAKindObj = Instantiate(ofAKindPrefab) as GameObject;
        Screen ofAKind = ofAKindObj.GetComponent<Screen>();
        ofAKind.onClose += (Screen s) => { machineView.Continue(PAUSE_SCATTER_WIN_REFERENCE); };
        ofAKindObj.transform.parent = gameObject.transform;
    }

    /// <summary>
    /// Ends the running bonus with its original score, as if the bonus had finished. Outside bonus
    /// mode it does nothing, so a second call after the bonus ends has no effect.
    /// </summary>
    public void closeBonusScreen() {
        if (isBonusMode) {
            SoundManager.sharedManager().crossInSpinSound();
            onBonusEnded(bonusWin.getBonusScore());
        }
    }
    
    /// <summary>
    /// Stops sliding offers, waits two seconds, then builds the bonus screen and starts it with
    /// onBonusEnded as its finish callback. onBonusEnded resumes the offers. Instructions are shown
    /// only the first time the player meets a bonus, and that flag is saved at once.
    /// </summary>
    IEnumerator DisplayBonus(int score) {
        AdManager.instance.PauseShowingSlidingOffers();
        yield return new WaitForSeconds(2.0f);
        GameObject bonusPrefab = ResourceManager.sharedManager.LoadPrefab(BonusScreen.BONUS_SCREEN_PREFAB_NAME, machineSettings.MACHINE_TAG);
        GameObject bonusScreenObj = Instantiate(bonusPrefab) as GameObject;
        IBonus bonus = bonusScreenObj.GetComponent<AbstractBonus>();
        bonus.ShouldShowInstructions = false;
        if (!player.hasSeenBonus()) {
            bonus.ShouldShowInstructions = true;
            player.setHasSeenBonus(true);
        }
        isBonusMode = true;
        // When a debug menu exists, it gets a skip button and the bonus screen for as long as the
        // bonus lasts. onBonusEnded takes these away again.
        if (debugMenu != null) {
            debugMenu.SkipBonusButtonState(true);
            debugMenu.bonusScreen = bonusScreenObj.GetComponent<Screen>();
            debugMenu.hideMenuState(false);
        }
        bonus.SetResourceRequestTag(machineSettings.MACHINE_TAG);
        bonus.SetBonusDenominator(machineSettings.LOWEST_BONUS_DENOMINATION);
        bonusStarTime = System.DateTime.Now;
        bonus.StartBonus(score, onBonusEnded);
    }

    /// <summary>
    /// Adds the bonus to the spin result through the spin service and gives the updated result to
    /// the view. It then shows the bonus-win screen. The view stays paused from DisplayBonus until
    /// that screen's close button is pressed.
    /// </summary>
    private void onBonusEnded(int bonusScore) {
        AdManager.instance.ContinueShowingSlidingOffers();
        isBonusMode = false;
        if (debugMenu != null) {
            debugMenu.SkipBonusButtonState(false);
            debugMenu.hideMenuState(true);
        }
        ISpinResult bonusResult = spinService.addBonusToSpinResult(bonusScore);
        machineView.changeSpinResult(bonusResult);
        long bonusEndTime = 0L;
        DateTime currentTime = System.DateTime.Now;
        // The duration is whole seconds, cut down by the cast to long. A bonus that lasted 42.9
        // seconds is reported as 42.
        bonusEndTime = (long)currentTime.Subtract(bonusStarTime).TotalSeconds;
        Dictionary<string, string> parameters = new Dictionary<string, string>
                {
                    {"Bonus Score", bonusScore.ToString()},
                    {"Duration", bonusEndTime.ToString()}
                };
        AnalyticsManager.sharedManager().reportEventWithStandardParameters("Bonus Ended", parameters);
        showBonusWin(bonusResult.bonusResult.bonusWin);
    }

    /// <summary>
    /// Waits one second after the win before the sack appears. showFlyingSack then keeps the
    /// transition-key pause until the sack screen closes.
    /// </summary>
    IEnumerator DisplayFlyingSack(long winAmount, SackWinType winType) {
        yield return new WaitForSeconds(1.0F);
        showFlyingSack(winAmount, winType);
    }

    /// <summary>
    /// Waits the configured scatter delay, turns on the scatter effect and then hands over to
    /// showWinScatter. For a scatter that opens a new round it also switches the music to the
    /// machine's "BG3_" track.
    /// </summary>
    IEnumerator DisplayScatter(IWin win) {
        yield return new WaitForSeconds(machineSettings.data.scatterConfiguration.showDelay);
        machineView.setScatterEffect(true);
        if (machineSettings.HAS_SCATTER_SOUND) {
            // The count left after taking away this win's spins tells a new round from a
            // retrigger. With 10 current free spins and a 10-spin win, 0 is left and the music
            // changes. With 14 and 10, 4 are left, so it is a retrigger.
            if (spinService.getCurrentFreeSpins() - (win.getWinAmount()) == 0) {
                SoundManager.sharedManager().stopSpinSound();
                SoundManager.sharedManager().changeBackgroundMusic(ResourceManager.sharedManager.LoadSound("BG3_" + machineSettings.MACHINE_TAG, machineSettings.MACHINE_TAG));
                
            }
        }
        Coroutine showTask = StartCoroutine(showWinScatter(win));
    }
    
        /// <summary>
        /// When hasRetrigger is set, a retrigger during free spins is handled here with a short
        /// counter animation and no screen. Any other scatter opens a scatter screen, and its free
        /// spins are applied when that screen closes.
        /// </summary>
        private IEnumerator showWinScatter(IWin win) {
        int retrigger = 0;
        if (machineSettings.data.scatterConfiguration.hasRetrigger) {
            if (spinService.getCurrentFreeSpins() - (win.getWinAmount()) > 0) {
                // With a fixed retrigger amount, the scatter's own spins are removed and the fixed
                // amount is added instead. For example, a 10-spin scatter with freeSpinsRetrigger
                // 5 gives a net gain of 5. With an amount of 0, the scatter's own spins stay and
                // are only animated.
                if (machineSettings.data.scatterConfiguration.freeSpinsRetrigger > 0) {
                    spinService.decreaseFreeSpinsFromSpinResult((int)((ScatterWin)win).getWinAmount());
                    machineGUI.addedFreeSpinsAnimation(machineSettings.data.scatterConfiguration.freeSpinsRetrigger);
                    ISpinResult newSpinResultRetrigger = spinService.addFreeSpinsToSpinResult(machineSettings.data.scatterConfiguration.freeSpinsRetrigger);
                    machineView.changeSpinResult(newSpinResultRetrigger);
                    retrigger = machineSettings.data.scatterConfiguration.freeSpinsRetrigger;
                } else {
                    machineGUI.addedFreeSpinsAnimation((int)win.getWinAmount());
                    retrigger = (int)win.getWinAmount();
                }
                // The counter first shows one more than the current count, then the current count
                // half a second later. The view is continued only after that.
                machineGUI.setFreeSpins(spinService.getCurrentFreeSpins() + 1);
                Dictionary<string, string> parameters = new Dictionary<string, string>
                {
                    {"Additonal Amount", retrigger.ToString()},
                };
                AnalyticsManager.sharedManager().reportEventWithStandardParameters("Retrigged Scatter", parameters);
                yield return new WaitForSeconds(0.5f);
                machineGUI.setFreeSpins(spinService.getCurrentFreeSpins());
                machineView.Continue();
                // The retrigger path ends here, so it never reaches the scene load or the scatter
                // screen below.
                yield break;
            }
        }
        // When scenes are used, the scatter scene is loaded additively and awaited before the
        // screen is created.
        if (machineSettings.data.useScenesInsteadOfScreens) {
            UnityEngine.AsyncOperation sceneLoadingOperation = Application.LoadLevelAdditiveAsync(machineSettings.data.scatterConfiguration.scatterSceneName);
            yield return sceneLoadingOperation;
        }
        // On close, DecreaseFreeSpins are removed and AdditionalFreeSpins are added, and the view
        // gets the updated result. The reported extra amount is the win amount minus
        // DecreaseFreeSpins, so a 15 win with 5 removed reports 10. The background changes before
        // the view continues.
        IScatterWinScreen scatterWinScreen = ScatterWinScreenFactory.Create(machineSettings, win, gameObject, () => {
            ScatterWin scatterWin = (ScatterWin)win;
            spinService.decreaseFreeSpinsFromSpinResult(scatterWin.DecreaseFreeSpins);
            ISpinResult newSpinResult = spinService.addFreeSpinsToSpinResult(scatterWin.AdditionalFreeSpins);
            machineView.changeSpinResult(newSpinResult);
            retrigger = (int)scatterWin.getWinAmount() - scatterWin.DecreaseFreeSpins;
            Dictionary<string, string> scatterParameters = new Dictionary<string, string>
            {
                {"Additonal Amount", retrigger.ToString()},
            };
            AnalyticsManager.sharedManager().reportEventWithStandardParameters("Retrigged Scatter", scatterParameters);
            machineGUI.setFreeSpins(spinService.getCurrentFreeSpins());
            IBackgroundChanger backgroundChanger = getIBackgroundChanger();
            if (backgroundChanger != null) {
                backgroundChanger.ChangeBackground();
            }
            machineView.Continue();
        });
    }
    
    /// <summary>
    /// Waits two seconds before opening the mystery box screen. The amount is added to the shown
    /// win only when the screen closes, together with continuing the view.
    /// </summary>
    IEnumerator DisplayMysteryBoxWin(long amount) {
        yield return new WaitForSeconds(2.0f);
        MysteryBoxWinScreen.Construct(machineSettings.MACHINE_TAG, amount, gameObject, () => {
            machineView.Continue();
            winAmountDisplayed += amount;
            machineGUI.setWinAmount(winAmountDisplayed);
        });
    }

    /// <summary>
    /// Called when the view shows a result's line wins. At most one five-of-a-kind screen starts
    /// per result, for the first five-symbol line that is neither BONUS nor SCATTER.
    /// </summary>
    private void onSpinResultDisplay(ISpinResult spinResult) {

        if (machineSettings.HAS_FIVE_OF_A_KIND_SCREEN) {
            foreach (WinningSymbolsCombination comb in spinResult.lineWinsList) {
                if (comb.winningSymbols.Count == 5) {
                    if (comb.symbolType != OddsData.SYMBOLS.BONUS && comb.symbolType != OddsData.SYMBOLS.SCATTER) {
                        StartCoroutine(DisplayFiveOfAKind());
                        break;
                    }
                }
            }
        }

        // With a line-win animator, the shown win grows through its callback and the sound plays
        // when the animator asks for it. Without one, the whole line win is added and the sound
        // plays at once.
        if (lineWinGainAnimator != null) {
            lineWinGainAnimator.ShowLineWinGain(spinResult.lineWinAmount, (win) =>
            {
                winAmountDisplayed += win;
                machineGUI.setWinAmount(winAmountDisplayed);
            });
            lineWinGainAnimator.OnPlayLineWinSound = () => { PlayLineWinSound(spinResult); };
        } else {
            winAmountDisplayed += spinResult.lineWinAmount;
            machineGUI.setWinAmount(winAmountDisplayed);
            PlayLineWinSound(spinResult);
        }
    }
    
    /// <summary>
    /// Picks a sound from the line win divided by the per-line bet, using integer division. With a
    /// bet of 50, a 520 win gives a ratio of 10. That plays "WinSound" if lowPayoutThreshold is at
    /// least 10, "MidWin" if only highPayoutThreshold is, and "BigWin" otherwise. Random sounds
    /// replace these tiers, and a zero line win plays nothing.
    /// </summary>
    private void PlayLineWinSound(ISpinResult spinResult) {
        if (spinResult.lineWinAmount > 0) {
            long ratio = (spinResult.lineWinAmount / getBet());
            string soundName = string.Empty;
            if (machineSettings.data.useRandomWinSounds) {
                soundName = getRandomWinSound();
            } else if (ratio <= spinResult.lowPayoutThreshold) {
                soundName = "WinSound";
            } else if (ratio <= spinResult.highPayoutThreshold) {
                soundName = "MidWin";
            } else {
                soundName = "BigWin";
            }

            SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound(soundName, machineSettings.MACHINE_TAG));
        }
        
    }
    
    /// <summary>
    /// Announces only the first newly unlocked machine, and only if it is not this machine. The
    /// pop-up waits in the pop-up queue like any other screen.
    /// </summary>
    private void displayMachinesUnlocked() {
        List<string> machines = StageUnlock.getNewMachinesUnlockedForPlayer(player);
        if (machines.Count > 0) {
            string machineName = machines[0];
            if (machineName != machineSettings.MACHINE_TAG) {
                addPauseLauncher("StageUnlockPopUp", (screen) => {
                    LobbyPersistentData.instance.SetStageUnlocked(machineName);
                    StageRequirements stageRequirement = GameConfig.data.STAGES_REQUIREMENTS.Find(x => x.stageName.Equals(machineName));
                    // Stages that need a balance are also recorded with
                    // setStageUnlockedToPlayerPreferences. Stages without one rely only on the
                    // lobby's unlocked flag.
                    if (stageRequirement.requiredBalance > 0) {
                        StageUnlock.setStageUnlockedToPlayerPreferences(machineName);
                    }

                    StageUnlock stageUnlock = screen.GetComponent<StageUnlock>();
                    stageUnlock.Construct(machineName, player, () => { });
                    // Moving to the unlocked stage goes through the same exit prompt as leaving
                    // the machine. Answering no resets the unlock screen instead of changing the
                    // stage.
                    stageUnlock.onWillChangeStage += (stageName) => {
                        OnExitStage((shouldExitStage) => {
                            if (shouldExitStage) {
                                CleanupBeforeExit();
                                stageUnlock.changeStage(stageName);
                            } else {
                                stageUnlock.Reset();
                            }
                        });
                    };
                });
            }
        }
    }

    /// <summary>
    /// An empty list falls back to "WinSound". The int form of Random.Range never returns its upper
    /// bound, so the index always falls inside the list.
    /// </summary>
    private string getRandomWinSound() {
        if (machineSettings.RANDOM_SOUNDS_LIST.Count == 0) {
            return "WinSound";
        }
        return machineSettings.RANDOM_SOUNDS_LIST[UnityEngine.Random.Range(0, machineSettings.RANDOM_SOUNDS_LIST.Count)];
    }

    /// <summary>
    /// Called from the level-up screen's close action. Bets change after a level-up only outside
    /// free spins, and only when the new level unlocks a bet. Premium-coin machines never have
    /// their bet raised automatically.
    /// </summary>
    private void processLevel() {
        if (LevelComponent.shouldLevelUp(player)) {
            player.levelUp();
            machineGUI.setScore(player.getScore(), player.getLevel());
            machineGUI.setLevel(player.getLevel());
            if (spinService.getCurrentFreeSpins() <= 0) {
                if (LevelComponent.hasBetUnlock(player.getLevel())) {
                    // Auto-raise jumps to the highest bet the level allows, but only when that
                    // index is above the machine's minimum. The GUI refresh and StopAutoSpin run
                    // whether or not the bet was raised. Without auto-raise, the GUI only
                    // announces the new maximum bet.
                    if (isAutoRaiseBetOn) {
                        if (machineSettings.CURRENCY_TYPE != CurrencyType.PREMIUM_COINS) {
                            int levelMinBetIndex = LevelComponent.getMinimumIndexbyAmount(machineSettings.MINIMUM_BET);
                            int maximumLevelBetIndex = LevelComponent.getMaxBetIndexForLevel(player.getLevel());
                            if (maximumLevelBetIndex > levelMinBetIndex) {
                                betIndex = maximumLevelBetIndex;
                                player.setLastBetIndex(betIndex);
                            }
                            refreshGUIBetInfo();
                            updateBetButtonsState();
                            StopAutoSpin();
                        }
                    } else {
                        machineGUI.showNewMaxBet();
                        updateBetButtonsState();
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Called when the reel animation ends. &amp;&amp; binds tighter than ||, so CLASSIC machines
    /// get the "Stop" label even during auto spin, while CLIFFHANGER machines get it only in manual
    /// play. Sticky wilds are refreshed afterwards in every case.
    /// </summary>
    private void spinAnimationEnded() {
        if (isSpinEndNeeded) {
            if (!isAutoSpinOn && machineSettings.MACHINE_TYPE == MachineType.CLIFFHANGER || machineSettings.MACHINE_TYPE == MachineType.CLASSIC) {
                machineGUI.spinButton.SetButtonText("Stop");
            }
        }
        setStickyWildEffects();
    }

    /// <summary>
    /// At zero or fewer free spins the background is restored. At exactly zero the scatter effect
    /// is turned off. The counter is refreshed every time.
    /// </summary>
    private void UpdateFreeSpinsState() {
        if (spinService.getCurrentFreeSpins() <= 0) {
            IBackgroundChanger backgroundChanger = getIBackgroundChanger();
            if (backgroundChanger != null) {
                backgroundChanger.RestoreBackground();
            }
        }
        if (spinService.getCurrentFreeSpins() == 0) {
            machineView.setScatterEffect(false);
        }
        machineGUI.setFreeSpins(spinService.getCurrentFreeSpins());
    }
    
    /// <summary>
    /// Called by the view once a spin and all its follow-ups are done. It restores stop-spin, tells
    /// the displayers, and refreshes balances and buttons before clearing isGameInProgress. With
    /// auto spin on, the next spin starts here, before the unlock and music checks below.
    /// </summary>
    private void spinEnded() {
        isSpinEndNeeded = machineSettings.ENABLE_STOP_SPIN;
        UpdateFreeSpinsState();
      
        foreach (ISideExperienceDisplayer displayer in sideExperienceDisplayers) {
            displayer.DisplaySideExperienceOnSpinEnd();
        }
        
        
        Resources.UnloadUnusedAssets();
        if (slidingObject != null) {
            slidingObject.Enable();
        }
        machineGUI.setBalance(player.getBalance());
        machineGUI.setPremiumBalance(player.getPremiumBalance());
        machineGUI.setButtonsToInSpinState(false, machineSettings.MACHINE_TYPE, machineSettings.ENABLE_STOP_SPIN);

        // Gamble is offered only when it is enabled for the machine and the last spin won
        // something. Otherwise the button is disabled.
        if (machineSettings.ENABLE_GAMBLE) {
            if (spinService.LastWinAmount > 0) {
                machineGUI.EnableGambleButton();
            } else {
                machineGUI.DisableGambleButton();
            }
        } else {
            machineGUI.DisableGambleButton();
        }

        isGameInProgress = false;
        updateBetButtonsState();
        updateBetColor();
        // The low-balance promotion checks twice the current total bet. With a bet of 100 on 20
        // lines, that is 4000; if canBet rejects 4000, the promotion shows even though one more
        // spin may still be affordable.
        int nextSpinTotalBet = (getBet() * getLines() * 2);
        if (!player.canBet(nextSpinTotalBet)) {
            AdManager.instance.showPromotion(AdManager.LAST_SPIN_BEFORE_NO_MORE_COINS_PLACMENT);
        }
        SoundManager.sharedManager().stopSpinSound();
        if (isAutoSpinOn) {
            spin();
        }
        // Outside free spins, the stage-unlock check runs and the music goes back to the machine's
        // "BG3_" track.
        if (spinService.getCurrentFreeSpins() == 0) {
            if (machineSettings.data.hasStageUnlockPopup) {
                displayMachinesUnlocked();
            }

            SoundManager.sharedManager().changeBackgroundMusic(ResourceManager.sharedManager.LoadSound("BG3_" + machineSettings.MACHINE_TAG, machineSettings.MACHINE_TAG));
        }
           
            
    }

    /// <summary>
    /// Looks up each label's font changer on the label, or on its fallback object when the label is
    /// null. Both labels turn grey when the balance is below bet × lines. For example, a balance of
    /// 900 with a bet of 50 on 20 lines (1000) turns them grey.
    /// </summary>
    void updateBetColor() {
        ILabelFontChanger betLabelFontChanger;
        if (machineGUI.betLabel == null) {
            betLabelFontChanger = (ILabelFontChanger)machineGUI.betLabelObject.GetComponent(typeof(ILabelFontChanger));
        } else {
            betLabelFontChanger = (ILabelFontChanger)machineGUI.betLabel.GetComponent(typeof(ILabelFontChanger));
        }
        
        ILabelFontChanger totalBetLabelFontChanger;
        if (machineGUI.totalBetLabel == null) {
            totalBetLabelFontChanger = (ILabelFontChanger)machineGUI.totalBetLabelObject.GetComponent(typeof(ILabelFontChanger));
        } else {
            totalBetLabelFontChanger = (ILabelFontChanger)machineGUI.totalBetLabel.GetComponent(typeof(ILabelFontChanger));
        }
        
        
        
        
        if (betLabelFontChanger != null) {
            if (player.getBalance() < (getBet() * getLines())) {
                betLabelFontChanger.ChangeColorToDisabledBet();
            } else {
                betLabelFontChanger.RevertColorToEnabledBet();
            }
        } else {
            LogManager.sharedManager.LogWarnning("ILabelFontChanger does not exist for bet label");
        }

        if (totalBetLabelFontChanger != null) {
            if (player.getBalance() < (getBet() * getLines())) {
                totalBetLabelFontChanger.ChangeColorToDisabledBet();
            } else {
                totalBetLabelFontChanger.RevertColorToEnabledBet();
            }
        } else {
            LogManager.sharedManager.LogWarnning("ILabelFontChanger does not exist for total bet label");
        }
    }

    /// <summary>
    /// Raised by the view. Clearing isStopAvailable lets Update enable the spin button again as a
    /// stop button while the reels move.
    /// </summary>
    private void onStopSpinAvailableToPerform() {
        isStopAvailable = false;
    }
    
    /// <summary>
    /// Called by the view when a spin starts. It refreshes sticky wilds and bumps the event
    /// counter. With the experience animation, the score read now is shown once the animation ends;
    /// the percentage is the result's score divided by the score the current level needs.
    /// </summary>
    private void spinStarted(ISpinResult spinResult) {
        setStickyWildEffects();
        player.increaseEventCounter();
        if (experienceGainAnimation != null) {
            float percentCompleted = (float)(spinResult.score / LevelComponent.getLevelUpNeededScore(player.getLevel()));
            long currentScore = player.getScore();
            experienceGainAnimation.ShowExperienceGainAnimation(percentCompleted, () =>
            {
                machineGUI.setScore(currentScore, player.getLevel());
            });
        } else {
            machineGUI.setScore(player.getScore(), player.getLevel());
        }
    }
    
 

    /// <summary>
    /// Refreshes level, balances and score after a server sync. It is skipped while there is no
    /// GUI.
    /// </summary>
    private void OnSyncFromServer() {
        if (machineGUI != null) {
            machineGUI.setLevel(this.player.getLevel());
            machineGUI.setBalance(this.player.getBalance());
            machineGUI.setPremiumBalance(this.player.getPremiumBalance());
            machineGUI.setScore(player.getScore(), player.getLevel());
        }
    }

    /// <summary>
    /// The GUI comes from the inspector reference, else from machineGUIPrefab, else from the
    /// machine's "MenuPrefab" anchored to the main camera. If none of these exist, machineGUI stays
    /// null. The settings prefab is then loaded with the attached settings' tag, and its component
    /// replaces machineSettings.
    /// </summary>
    private void Awake() {
        machineSettings = GetComponent<MachineSettings>();
        if (machineGUI == null) {
            if (machineGUIPrefab != null) {
                machineGUI = ((GameObject)(UnityEngine.Object.Instantiate(machineGUIPrefab))).GetComponent<MachineGUI>();
                machineGUI.transform.parent = transform;
            } else if (machineSettings.data.useMenuPrefab) {
                GameObject MenuPrefab = ResourceManager.sharedManager.LoadPrefab("MenuPrefab", machineSettings.MACHINE_TAG);
                GameObject machineGui = GameObject.Instantiate(MenuPrefab);
                machineGUI = machineGui.GetComponent<MachineGUI>(); 
                machineGUI.transform.parent = transform;
                AnchoredCameraSetter camSetter = machineGui.GetComponent<AnchoredCameraSetter>();
                camSetter.SetCamera(Camera.main);
            }
        }
        GameObject MachineSettingsPrefab = ResourceManager.sharedManager.LoadPrefab("MachineSettingsPrefab", machineSettings.MACHINE_TAG);
        MachineSettingsPrefab = Instantiate(MachineSettingsPrefab); 
        machineSettings = MachineSettingsPrefab.GetComponent<MachineSettings>(); 
        MachineSettingsPrefab.transform.parent = transform;
        // This check already uses the instantiated settings and needs the GUI created above.
        if (machineSettings.data.shouldDisableQuickSpin) {
            machineGUI.disableQuickSpin();
        }
        
    }
    
    /// <summary>
    /// Runs after Awake and after setPlayer. The spin service and view must exist before events are
    /// wired and bets clamped, and GUI events are wired before the first bet and line refresh. The
    /// first result is shown before displayers get their initial state.
    /// </summary>
    private void Start() {
        machineSettings.data.instanceStageData.stageData = stageData;
        handleStageData(machineSettings.data.instanceStageData.stageData);
        LogManager.sharedManager.Log("Loading Machine Stage");
        SoundManager.sharedManager().LoadSpinSound(machineSettings.MACHINE_TAG); 
        machineData = new MachineData(machineSettings.MACHINE_TAG);
        // The machine jackpot is set only the first time. It takes the larger of the configured
        // start value and the player's saved jackpot: a start of 50000 with 80000 saved gives
        // 80000.
        if (!machineData.hasJackpotBeenSet() && machineSettings.JACKPOT_CONFIGURATION.hasJackpot) {
            if (player.hasJackpotSet()) {
                if (machineSettings.JACKPOT_CONFIGURATION.initialJackpot < player.Jackpot) {
                    machineData.Jackpot = player.Jackpot;
                } else {
                    machineData.Jackpot = machineSettings.JACKPOT_CONFIGURATION.initialJackpot;
                }
            } else {
                machineData.Jackpot = machineSettings.JACKPOT_CONFIGURATION.initialJackpot;
            }
        }

        if (machineSettings.MACHINE_TYPE == MachineType.CASCADE) {
            spinService = new CascadingSpinService(machineSettings, machineData);
        } else {
            spinService = new SpinService(machineSettings, machineData);
        }
        
        machineTableSetting = machineSettings.MACHINE_TABLE_DIMENSIONS;
        machineView = MachineView.Create(machineSettings, transform);
        if (machineSettings.MACHINE_TYPE == MachineType.CLASSIC) {
            spinService.lineNumberScoreFactor = 25;
        }
        lineSystem = new LineSystem(); 

        spinService.setPlayer(player);
        // Premium machines restore their own saved bet index. The index is then clamped to the
        // level's range: saved 7 with a minimum of 2 and a maximum of 5 becomes 5.
        betIndex = player.getLastBetIndex();
        if (machineSettings.CURRENCY_TYPE == CurrencyType.PREMIUM_COINS) {
            betIndex = player.getLastPremiumBetIndex();    
        }
        
        int levelMinBetIndex = LevelComponent.getMinimumIndexbyAmount(machineSettings.MINIMUM_BET);
        if (betIndex < levelMinBetIndex) {
            betIndex = levelMinBetIndex;
        }
        int maximumLevelBetIndex = LevelComponent.getMaxBetIndexForLevel(player.getLevel());
        if (betIndex > maximumLevelBetIndex) {
            betIndex = maximumLevelBetIndex;
        }   

        isSpinEndNeeded = machineSettings.ENABLE_STOP_SPIN;
        
        machineView.onDisplayResult                  += new MachineView.OnDisplayResult(onSpinResultDisplay);
        machineView.onWin                            += new MachineView.winCallback(onWin);
        machineView.onSpinEnd                        += new MachineView.spinEndCallback(spinEnded);
        machineView.onSpinStart                      += new MachineView.spinStartCallback(spinStarted);
        machineView.onNextSpinRequest                += new MachineView.OnNextSpinRequest(onNextSpinRequest);
        machineView.onStopSpinAvailable              += new MachineView.OnStopSpinAvailable(onStopSpinAvailableToPerform);
        machineView.onSpinAnimationEnd               += new MachineView.OnSpinAnimationEnd(spinAnimationEnded);
        machineView.onPauseSpot                      += new Action(onPauseSpot);
        machineGUI.setMachineSettings(machineSettings); 
        // Progressive jackpots are set to their start values only when the player has never had
        // them set. Later visits keep the saved amounts.
        if (!player.hasProgressiveJackpotBeenSet() && machineSettings.data.jackpotConfiguration.hasProgressiveJackpots) {
            setProgressiveJackpots();
        }
        machineGUI.onBetDownPressed                  += new MachineGUI.betDownPressed(betDownPressed);
        machineGUI.onBetUpPressed                    += new MachineGUI.betUpPressed(betUpPressed);
        machineGUI.onLinesUpPressed                  += new MachineGUI.LinesUpPressed(linesUpPressed);
        machineGUI.onLinesDownPressed                += new MachineGUI.LinesDownPressed(linesDownPressed);
        machineGUI.onLinesPressed                    += new MachineGUI.LinesPressed(linesPressed);
        machineGUI.onMaxBetPressed                   += new MachineGUI.maxBetPressed(maxBetPressed);
        machineGUI.onSpinPressed                     += new MachineGUI.spinPressed(spinPressed);
        machineGUI.onSpeedChangedDuringAutoSpin      +=  new MachineGUI.OnSpeedChangedDuringAutoSpin(onSpinspeedChanged);
        machineGUI.onCollectPressed                  += new MachineGUI.collectPressed(collectPressed);
        machineGUI.onMoreGamesPressed                += new MachineGUI.moreGamesPressed(moreGamesPressed);
        machineGUI.onOpenStorePressed                += new MachineGUI.openStorePressed(pressCoinStore);
        machineGUI.onOpenPremiumStorePressed         += new Action(OnOpenPremiumStore);
        machineGUI.onSettingsPressed                 += new MachineGUI.settingsPressed(openSettings);
        machineGUI.onPayTableButtonPressed           += new MachineGUI.payTablePressed(openPayTable);
        machineGUI.onGambleButtonPressed             += new MachineGUI.payTablePressed(openGambleScreen);
        machineGUI.onAutoSpin                        += new Action(onAutoSpin);
        machineGUI.onAutoSpinStopped                 += new Action(StopAutoSpin);
        machineGUI.onMoreCoinsPressed                += new MachineGUI.moreGamesPressed(openFreeCoinsPromotionScreen);
        
        machineGUI.setBalanceImmediate(player.getBalance());
        machineGUI.setPremiumBalanceImmediate(player.getPremiumBalance());                
        machineGUI.setScore(player.getScore(), player.getLevel());
        machineGUI.setLevel(player.getLevel());
        isLineControlEnabled = machineSettings.ENABLE_LINE_CONTROL;
        activeLines = (int)machineSettings.NUMBER_OF_LINES;
        if (GameConfig.data.HAS_LOBBY) {
            machineGUI.setMoreGamesButtonText("Lobby");
        }
        refreshGUILineInfo();
        updateLineButtonsState(); 
        refreshGUIBetInfo();
        updateBetButtonsState();
        // The first reel layout comes from the spin service with side-experience data added. It is
        // shown before any spin takes place.
        MachineTableDimensions machineTabledDimensions = machineSettings.MACHINE_TABLE_DIMENSIONS;
        ResultSet initialResult = spinService.getResultSet(machineTabledDimensions.numOfColumns, machineTabledDimensions.numOfRows);
        spinService.addInitialSideExperienceData(initialResult);
        machineView.handleInitialData(initialResult);
        machineView.showSymbols(initialResult.actualSymbolsArray);
        StickyWildSymbols = new Dictionary<Vector2, GameObject>();
        this.isAutoRaiseBetOn = machineSettings.SHOULD_AUTO_RAISE_BET;
        ResourceManager.sharedManager.onLanguageChange += new System.EventHandler(onLanguageChange);
        // Without a lobby, collect-state changes update this machine's collect button.
        if (!GameConfig.data.HAS_LOBBY) {
            AppEnvironment.instance.onCollectChange += new Action<string, bool>(this.collectChange);
        }
        AppEnvironment.instance.onCoinStoreCollectChange += new Action<string, bool>(this.onCoinStoreCollectChange);
        // CLASSIC machines do not subscribe to network interstitials, so none are queued on them.
        if(machineSettings.MACHINE_TYPE != MachineType.CLASSIC) {
           AdManager.instance.onShowNetworkInterstital += new Action<Texture2D, InterstitialData> (onShowInterstital); 
        }
        AdManager.instance.onShowPromotion += new Action<IPromotionData, string>(this.onShowPromotion);
        AdManager.instance.onSalePromoDisplay += new Action<Texture2D>(this.onSalePromoDisplay);
        AppEnvironment.instance.onSpecialGift += new Action<SpecialGift>(this.onSpecialGift);
        AppEnvironment.instance.onSyncedFromServer += new Action(OnSyncFromServer);
        LoadingManager.sharedManager().setResourceRequestTag(machineSettings.MACHINE_TAG);
        SetupUnirate();

        // Polls for no-more-coins data now, and again in OnApplicationPause each time the app
        // resumes.
        dynamicNoMoreCoins = new DynamicNoMoreCoins();
        dynamicNoMoreCoins.pollServer(player);      
        
        
        // Displayers are added in this fixed order, after any challenge displayer added by
        // handleStageData. That order decides which displayer reacts first to each event.
        if (machineSettings.data.sideExperiencesConfiguration.hasPuzzleSideExperience) {
            sideExperienceDisplayers.Add(PuzzleSideExperienceDisplayer.Create(gameObject,
                machineSettings.MACHINE_TAG));
        }

        if (machineSettings.data.sideExperiencesConfiguration.hasWildDragonSideExperience) {
            // The GUI's background image is used when there is one, and the Background object
            // otherwise.
            GameObject backgroundImg = machineGUI.backgroundImage;
            if (backgroundImg == null) {
                backgroundImg = Background;
            }
            
            sideExperienceDisplayers.Add(WildDragonSideExperienceDisplayer.Create(gameObject, machineSettings,
                backgroundImg, machineGUI.symbolsCollection));
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasSymbolsRewardFreeSpinsExperience) {
            sideExperienceDisplayers.Add(SymbolsRewardFreeSpinsSideExperienceDisplayer.Attach(gameObject,
                machineSettings));
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasSymbolsToWildSideExperience) {
            sideExperienceDisplayers.Add(SymbolsToWildSideExperienceDisplayer.Attach(gameObject, machineSettings));
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasGenieSideExperience) {
            sideExperienceDisplayers.Add(GenieSideExperienceDisplayer.Create(gameObject, machineSettings));
        }
        if (machineSettings.data.sideExperiencesConfiguration.expandedWildsConfiguration.hasExpandedWilds) {
            sideExperienceDisplayers.Add(WildExpandedSideExperienceDisplayer.Create(gameObject, machineSettings));
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasJumpingWildsExperience) {
            sideExperienceDisplayers.Add(JumpingWildsSideExperienceDisplayer.Create(gameObject, machineSettings));
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasWildMultiplierSideExperience) {
            sideExperienceDisplayers.Add(WildMultiplierSideExperienceDisplayer.Create(gameObject, machineSettings));
        }

        if (machineSettings.data.sideExperiencesConfiguration.hasMatchAnySideExperience) {
            sideExperienceDisplayers.Add(MatchAnySideExperienceDisplayer.Create(gameObject,
                machineSettings));
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasSymbolSideBarSideExperience) {
            sideExperienceDisplayers.Add(SymbolSideBarSideExperienceDisplayer.Create(
                gameObject, machineSettings.MACHINE_TAG, machineGUI.getWinTextPosition()));
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasSelectConstReelSideExprerience) {
            sideExperienceDisplayers.Add((ISideExperienceDisplayer) SelectConstReelByItemSideExperienceDisplayer.Create(gameObject, machineSettings));
        }
        
        if (machineSettings.data.sideExperiencesConfiguration.hasCoinRain) {
            sideExperienceDisplayers.Add(new CoinRainDisplayer(machineSettings.MACHINE_TAG));
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasFreeSpinsConstReelChangeSideExprerience) {
            sideExperienceDisplayers.Add(FreeSpinsConstReelChangeDisplayer.Create(gameObject,
                machineSettings));
        }
        if (machineSettings.SpecialEffects.hasExperienceGainAnimation) {
            experienceGainAnimation = new StarsExperienceGainAnimation(machineGUI.getSpinButtonPosition(),
                machineGUI.getLevelStarTransform(), machineSettings.MACHINE_TAG);
        }
        if (machineSettings.SpecialEffects.showLineWinAmount) {
            lineWinGainAnimator = new LineWinGainAnimator(machineGUI.getWinTextPosition(), machineSettings.MACHINE_TAG);
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasRespinSideExperience) {
            sideExperienceDisplayers.Add((ISideExperienceDisplayer)RespinSideExperienceDisplayer.Create(gameObject, machineSettings));
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasSymbolSwappingSideExperience) {
            sideExperienceDisplayers.Add(SymbolSwappingSideExperienceDisplayer.Create(gameObject, machineSettings));
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasStickySymbolsSideExperience) {
            sideExperienceDisplayers.Add(StickySymbolsSideExperienceDisplayer.Create(gameObject, machineSettings));
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasWildPathSideExperience) {
           sideExperienceDisplayers.Add(WildPathSideExperienceDisplayer.Create(gameObject, machineSettings));
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasFreeSpinsNumberGeneratorSideExperience) {
            sideExperienceDisplayers.Add(FreeSpinNumberGeneratorDisplayer.Create(gameObject, machineSettings));
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasOnReelsWildSideExperience) {
            sideExperienceDisplayers.Add(OnReelsWildDisplayer.Create(gameObject, machineSettings));
        }
        if (machineSettings.data.sideExperiencesConfiguration.additionalFreeSpinsFromSymbolConfiguration.hasAdditionalFreeSpinsFromSymbol) {
            AdditionalFreeSpinsFromSymbolDisplayer additionalFreespinsFromSymbol = new AdditionalFreeSpinsFromSymbolDisplayer(machineSettings.MACHINE_TAG, gameObject);
            sideExperienceDisplayers.Add(additionalFreespinsFromSymbol);
        }
        if (machineSettings.data.sideExperiencesConfiguration.consecutiveWinsSideExperienceConfiguration.hasConsecutiveWinsSideExperience) {
            var target = machineSettings.data.sideExperiencesConfiguration.consecutiveWinsSideExperienceConfiguration.target;
            ConsecutiveWinsDisplayer consecutiveWins = new ConsecutiveWinsDisplayer(machineSettings, gameObject);
            sideExperienceDisplayers.Add(consecutiveWins);
        }
        if (machineSettings.SCATTER_CONFIGURATION.hasScatterSummaryScreen) {
            sideExperienceDisplayers.Add(new FreeSpinsSummaryDisplayer(machineSettings));
        }

        // A race displayer's screens go through the same pop-up queue as promotions, so they also
        // wait for a pause spot.
        if (stageData != null) {
            if (stageData.getStageDataType() == eStageDataType.RACE_DATA) {
                RaceStageData raceData = (RaceStageData)stageData;
                var raceSideExperience = RaceSideExperienceDisplayer.Create(gameObject, machineSettings,
                    raceData.raceManager, player);
                sideExperienceDisplayers.Add(raceSideExperience);
                raceSideExperience.addScreenToScreenLaunchingQueue += onDisplayerAddScreenToLauncher;
            }
        }
        
        // Every displayer gets the first layout before the first spin.
        foreach (var displayer in sideExperienceDisplayers) {
            displayer.DisplayInitialState(initialResult);
        }

        // Shows the lever screen when the bronze minimum bet is within the highest bet the
        // player's level allows, and the lock screen otherwise. With no bronze entry the minimum
        // stays 0, so the lever screen is shown.
        if (machineSettings.data.jackpotConfiguration.hasProgressiveJackpots) {
            // Show Progressive Jackpot
            int minimumBetForBronze = 0;
            foreach (ProgressiveJackpotParams param in GameConfig.data.PROGRESSIVE_JACKPOT_CONFIGURATION.progressiveJackpots) {
                if (param.jackpotType == eJackpotType.BRONZE) {
                    minimumBetForBronze = param.minimumBet;
                    break;
                }
            }
            int maximumBet = LevelComponent.getMaxBetForLevel(player.getLevel());
            if (minimumBetForBronze <= maximumBet) {
                
                GameObject jackpotLeverScreenPrefab = ResourceManager.sharedManager.LoadPrefab("ProgressiveJackpotScreen", machineSettings.MACHINE_TAG);
                GameObject jackpotLeverScreenObj = Instantiate(jackpotLeverScreenPrefab) as GameObject;
                ProgressiveJackpotScreen jackpotLeverScreen = jackpotLeverScreenObj.GetComponent<ProgressiveJackpotScreen>();
                jackpotLeverScreenObj.transform.parent = transform;
                // Get Jackpot Symbol 
                Symbol jackpotToWinSymbol = machineView.getReelSystem().InstantiateSymbol(machineSettings.MACHINE_TAG);
                // The jackpot symbol gets index 11 together with the JACKPOT sprite names.
                jackpotToWinSymbol.setSymbol(11, machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames(OddsData.SYMBOLS.JACKPOT), machineSettings.HEIGHT_CONFIGURATION);
                // A bet picked on the lever screen becomes the lowest index for that amount. It is
                // used only if it does not exceed the current maximum index.
                jackpotLeverScreen.init(GameConfig.data.PROGRESSIVE_JACKPOT_CONFIGURATION.progressiveJackpots, player, jackpotToWinSymbol,(bet) => {
                    int tempBetIndex = LevelComponent.getMinimumIndexbyAmount(bet);
                    if (tempBetIndex <= getMaximalBetIndex()) {
                        betIndex = tempBetIndex;
                        handleBetChange();
                    }
                });
            } else {
                GameObject jackpotLockScreenPrefab = ResourceManager.sharedManager.LoadPrefab("ProgressiveJackpotsLockScreen", machineSettings.MACHINE_TAG);
                GameObject jackpotLockScreenObj = Instantiate(jackpotLockScreenPrefab) as GameObject;
                ProgressiveJackpotsLockScreen jackpotLockScreen = jackpotLockScreenObj.GetComponent<ProgressiveJackpotsLockScreen>();
                // The lock screen shows the level needed to afford the bronze minimum bet.
                jackpotLockScreen.SetLevelToUnlock(LevelComponent.getLevelNeededForBet(minimumBetForBronze));
            }
        }
        AdManager.instance.endTransition();
        AdManager.instance.showPromotion(AdManager.ENTER_MACHINE_SLIDER_PLACEMENT);
        AdManager.instance.showPromotion(AdManager.ENTER_MACHINE_PLACEMENT);
        LogManager.sharedManager.Log("Loaded Machine Stage");
        // The first visit to a premium-coin machine queues a one-time notice. The seen flag is set
        // as soon as the notice is queued, not when it is shown.
        if (machineSettings.data.currencyType.Equals(CurrencyType.PREMIUM_COINS)) {
            if (!this.player.seenPremiumCoinsMachineIndication) {
                addPauseLauncher("PremiumCoinsMachinePopup", (Screen screen) =>
                {
                   return;
                });
                this.player.seenPremiumCoinsMachineIndication = true;
            }
        }
    }

    /// <summary>
    /// Passes a displayer's prefab screen into the pop-up queue.
    /// </summary>
    private void onDisplayerAddScreenToLauncher(GameObject prefab, Action<Screen> action) {
        addPauseLauncherWithPrefab(prefab, action);
    }

    /// <summary>
    /// The branch that builds a SlidingOffer runs only while no sliding offer exists; later ones
    /// are ignored. Every other promotion is queued and set up when its screen launches.
    /// </summary>
    private void onShowPromotion(IPromotionData data, string placement) {
        if (data.promotionType.Equals(A.j.afs(57822))) {
            if (this.slidingObject == null) {
                GameObject slidingObjectPrefab = ResourceManager.sharedManager.LoadPrefab(data.prefabName, machineSettings.MACHINE_TAG);
                GameObject slidingObjectObject = Instantiate(slidingObjectPrefab) as GameObject;
                this.slidingObject = slidingObjectObject.GetComponent<SlidingOffer>();
                this.slidingObject.transform.parent = transform;
                // If the texture fails to load, the offer is closed instead of built.
                data.loadPromotionTexture((texture) => {
                    this.slidingObject.Construct(texture, data, this.player);
                }, () => {
                    this.slidingObject.Close();
                });
                this.slidingObject.onPurchase = (CoinPackData pack, string reciept, string saleId) => {
                    this.onPurchasePromotionScreen(pack, reciept, placement);
                    CoinStoreManager.ReportPurchase(player, pack, reciept, CoinStoreManager.SLIDING_OFFER_SOURCE, placement, saleId);
                };
                if (this.isGameInProgress) {
                    this.slidingObject.Disable();
                }
            }
            return;
        }
        // The screen is filled when its texture arrives and closed if loading fails. After that
        // the purchase or reward callback for its promotion type is wired.
        addPauseLauncher(data.prefabName, (screen) => {
            var promotionScreen = (screen.gameObject.GetComponent(typeof(IPromotionScreen)) as IPromotionScreen);
            data.loadPromotionTexture((textrue)=>{
                LogManager.sharedManager.Log("Promotion shown " + data.promotionName);
                AnalyticsManager.sharedManager().reportEvent("Promotion Shown " + data.promotionName);
                promotionScreen.Construct(textrue, data, this.player);
            }, () => {
                promotionScreen.Close();
            });

            if (data.promotionType.Equals(SinglePackScreen.PROMOTION_TYPE)) {
                (promotionScreen as SinglePackScreen).onPurchase = (CoinPackData pack, string reciept, string saleId) =>
                {
                    this.onPurchasePromotionScreen(pack, reciept, placement);
                    CoinStoreManager.ReportPurchase(player, pack, reciept, CoinStoreManager.SINGLE_PACK_SOURCE, placement, saleId);
                };
            } else if (data.promotionType.Equals(FacebookPromotionScreen.PROMOTION_TYPE)) {
                (promotionScreen as FacebookPromotionScreen).onFacebookConnectDone = this.onFacebookConnectFBPromotionScreen;
            } else if (data.promotionType.Equals(EmailPromotionScreen.PROMOTION_TYPE)) {
                (promotionScreen as EmailPromotionScreen).onSubmittedEmail = this.onEmailPromotionScreen;
            }
        });
    }
    
    /// <summary>
    /// Credits coins with an animated balance. Premium coins are added only when above zero.
    /// </summary>
    void onFacebookConnectFBPromotionScreen(long coins, long premiumCoins) {
        SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound(CollectComponent.COLLECT_SOUND, this.machineSettings.MACHINE_TAG));
        player.addBalance(coins);
        machineGUI.addToDisplayedBalance(coins);
        if (premiumCoins > 0) {
            this.player.addPremiumBalance(premiumCoins);
            this.machineGUI.addToDisplayedPremiumBalance(premiumCoins);
        }
    }
    
    /// <summary>
    /// Credits a promotion purchase: coins always, and premium coins only when the pack has some.
    /// </summary>
    void onPurchasePromotionScreen(CoinPackData pack, string reciept, string placement) {
        SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound(CollectComponent.COLLECT_SOUND, this.machineSettings.MACHINE_TAG));
        player.addBalance(pack.totalCoins); 
        machineGUI.addToDisplayedBalance(pack.totalCoins);
        long premiumCoins = pack.premiumCoins;
        if (premiumCoins > 0) {
            player.addPremiumBalance(premiumCoins);
            machineGUI.addToDisplayedPremiumBalance(premiumCoins);
        }
    }

    /// <summary>
    /// Credits the email reward. The coin balance is set at once rather than animated.
    /// </summary>
    void onEmailPromotionScreen(long coins, long premiumCoins) {
        SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound(CollectComponent.COLLECT_SOUND, this.machineSettings.MACHINE_TAG));
        player.addBalance(coins); 
        machineGUI.setBalance(player.getBalance());
        if (premiumCoins > 0) {
            this.player.addPremiumBalance(premiumCoins);
            this.machineGUI.addToDisplayedPremiumBalance(premiumCoins);
        }
    }
    
    /// <summary>
    /// The interstitial is queued and reported as shown when its screen launches.
    /// </summary>
    void onShowInterstital(Texture2D texture, InterstitialData ad) {
        addPauseLauncher("InterstitialNoFade", (screen) => {
            InterstitialScreen interstitialScreen = screen.GetComponentInParent<InterstitialScreen>();
            interstitialScreen.loadInterstitial(texture, ad, this.player);
            InterstitialManager.sharedManager().reportInterstitialShown(this.player, ad.placement, InterstitialManager.InterstitialSource.MELRIRIA);
        });
    }
    
    /// <summary>
    /// A sale promo is queued only while the coin store is closed. Its buy button opens the store,
    /// and closing the store closes the promo too.
    /// </summary>
    void onSalePromoDisplay(Texture2D texture) {
        LogManager.sharedManager.Log("Begin checking coin store");
        if(!CoinStoreManager.instance.isCoinStoreOpen){
           addPauseLauncher("SalePromoScreen", (screen) => {
               AnalyticsManager.sharedManager().reportEvent("Sale Promo Screen");
               SalePromoScreen salePromo = screen.GetComponentInParent<SalePromoScreen>();
               salePromo.loadImage(texture);
               salePromo.onSalePromoBuy = (salePromoScreen) => {
                   if (CoinStoreManager.instance.isCoinStoreOpen) {
                       LogManager.sharedManager.LogError("COIN STORE IS ALREADY OPENED IN SALE PROMO BUTTON");
                       return;
                   }
                   AnalyticsManager.sharedManager().reportEvent("Sale Promo Buy");
                   ICoinStoreScreen coinStore = tryOpenCoinStore();
                   if (coinStore != null) {
                       coinStore.onCoinStoreClosed += () =>
                       {
                           salePromo.onClose();
                       };
                   }
               };
               salePromo.onSalePromoClosed = () => { };
           });
       }
    }
    
    /// <summary>
    /// Grants the gift whether or not its texture loads. On failure, the gift is granted without a
    /// screen.
    /// </summary>
    void onSpecialGift(SpecialGift specialGift) {
        GameObject specialGiftScreen = ResourceManager.sharedManager.LoadPrefab("SpecialGiftScreenPrefab");
        specialGift.loadPromotionTexture(() => {
            GameObject specialGiftInstance = GameObject.Instantiate(specialGiftScreen);
            SpecialGiftScreen specialGiftCollect = specialGiftInstance.GetComponent<SpecialGiftScreen>();
            specialGiftCollect.Show(specialGift, () => {
                player.addBalance(specialGift.Coins);
                player.addLevel(specialGift.Levels);
                player.addPremiumBalance(specialGift.PremiumCoins);
                machineGUI.setLevel(player.getLevel());
                machineGUI.setBalance(player.getBalance());
                machineGUI.setPremiumBalance(player.getPremiumBalance());
            });
        }, () => {
            player.addBalance(specialGift.Coins);
            player.addLevel(specialGift.Levels);
            player.addPremiumBalance(specialGift.PremiumCoins);
            machineGUI.setLevel(player.getLevel());
            machineGUI.setBalance(player.getBalance());
            machineGUI.setPremiumBalance(player.getPremiumBalance());
        });
    }

    /// <summary>
    /// Credits a video reward and sets the balance label directly.
    /// </summary>
    public void onFreeCoinsVideoPromotionSeen(int reward) {
        SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound(CollectComponent.COLLECT_SOUND, this.machineSettings.MACHINE_TAG));
        player.addBalance(reward);
        machineGUI.setBalance(player.getBalance());
    }

    /// <summary>
    /// Launches at once only when no spin is running and this is the only queued screen. Otherwise
    /// it waits for the view's pause spot or for the screen ahead of it to close.
    /// </summary>
    private void addPauseLauncher(string prefabName, Action<Screen> launchAction) {
        ScreenLauncher toAdd = new ScreenLauncher(prefabName, machineSettings.MACHINE_TAG, launchAction);
        popUpScreens.Enqueue(toAdd);
        if (!isGameInProgress)
            if (popUpScreens.Count == 1) {
                onPauseSpot();
            }
    }
    
    private void addPauseLauncherWithPrefab(GameObject prefab, Action<Screen> launchAction) {
        ScreenLauncher toAdd = new ScreenLauncher(prefab, launchAction);
        popUpScreens.Enqueue(toAdd);
        if (!isGameInProgress)
            if (popUpScreens.Count == 1) {
                onPauseSpot();
            }
    }

    /// <summary>
    /// Launches the head of the queue if it is not already showing, and pauses the view first. Each
    /// close removes that entry and calls this again, so the queue empties one screen at a time.
    /// Once it is empty, a paused view is continued.
    /// </summary>
    private void onPauseSpot() {
        if (0 < popUpScreens.Count) {
            ScreenLauncher scLauncher = popUpScreens.Peek();
            if(!scLauncher.wasLaunched){
                machineView.Pause();
                scLauncher.Launch(() => {
                    popUpScreens.Dequeue();
                    onPauseSpot();
                });
            }            
        } else if(machineView.isPaused()){
            machineView.Continue();
        }
    }

    /// <summary>
    /// Pressing auto spin while a spin runs stops all reels instead. On a premium machine, the
    /// first auto spin asks for approval first.
    /// </summary>
    private void onAutoSpin() {
        if (!isGameInProgress) {
            if (shouldPromptPremiumCoinSpin()) {
                promptSpinPremiumCoinsFirstTime(true);
            } else {
                AnalyticsManager.sharedManager().reportEventWithStandardParameters("Auto Spin Button");
                isAutoSpinOn = true;
                machineView.setIsAutoSpinOn(true);
                SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("AutoSpinBtn_" + machineSettings.MACHINE_TAG, machineSettings.MACHINE_TAG));
                machineGUI.showAutoSpin();
                spin();
            }
        } else {
            StopSpin(eReel.All);
        }
    }
    
    private void onLanguageChange(object sender, System.EventArgs e){
        setupUnirateMessages();
    }

    /// <summary>
    /// Sets each progressive tier to its configured start value. Entries of any other type are
    /// skipped.
    /// </summary>
    private void setProgressiveJackpots() {
        ProgressiveJackpotParams[] jackpotConfigs = GameConfig.data.PROGRESSIVE_JACKPOT_CONFIGURATION.progressiveJackpots;
        for (int i = 0; i < jackpotConfigs.Length; i++) {
            var jackpotConfig = jackpotConfigs[i];
            switch (jackpotConfig.jackpotType) {
                case eJackpotType.BRONZE:
                    player.BronzeJackpot = jackpotConfig.initialJackpot;
                    machineGUI.setProgressiveJackpotAmount(jackpotConfig.jackpotType, player.BronzeJackpot);
                    break;
                case eJackpotType.SILVER:
                    player.SilverJackpot = jackpotConfig.initialJackpot;
                    machineGUI.setProgressiveJackpotAmount(jackpotConfig.jackpotType, player.SilverJackpot);
                    break;
                case eJackpotType.GOLD:
                    player.GoldJackpot = jackpotConfig.initialJackpot;
                    machineGUI.setProgressiveJackpotAmount(jackpotConfig.jackpotType, player.GoldJackpot);
                    break;
            }
           
        }
    }
    
    /// <summary>
    /// Localizes the rating prompt's texts, with the app name put into the formatted ones. It runs
    /// again on every language change.
    /// </summary>
    private void setupUnirateMessages() {
        UniRate.Instance.cancelButtonLabel = LocalizationManager.sharedManager.GetTextValue("Exit");
        UniRate.Instance.remindButtonLabel = LocalizationManager.sharedManager.GetTextValue("Maybe_Later");
        UniRate.Instance.rateButtonLabel = string.Format(LocalizationManager.sharedManager.GetTextValue("Enjoying_Game") , GameConfig.data.APP_NAME);
        UniRate.Instance.messageTitle = string.Format(LocalizationManager.sharedManager.GetTextValue("Enjoying_Game") , GameConfig.data.APP_NAME);
        UniRate.Instance.message = string.Format(LocalizationManager.sharedManager.GetTextValue("Rate_Us_Message"), GameConfig.data.APP_NAME);
    }
    
    private void SetupUnirate() {
        UniRate.Instance.OnPromptedForRating += ShowRateWindow;
        setupUnirateMessages();
    }
    
    /// <summary>
    /// The rating window goes into the pop-up queue and reports an event when it launches.
    /// </summary>
    private void ShowRateWindow() {
        string uniRateScreenName = "UniRateScreen";
        addPauseLauncher(uniRateScreenName, (Screen screen) =>
        {
            AnalyticsManager.instance.reportEvent("Rate");
        });
    }
    
    /// <summary>
    /// Subscribed only when there is no lobby.
    /// </summary>
    private void collectChange(string newCollectString, bool canCollect) {
        machineGUI.setCollectState(canCollect, newCollectString);
    }

    /// <summary>
    /// Updates the store button and any open store's collect component.
    /// </summary>
    private void onCoinStoreCollectChange(string newCollectString, bool canCollect) {
        this.machineGUI.setCoinStoreCollectState(canCollect, newCollectString, this.player.hasTakenCoinStoreBonus);
        if (this.coinstorePopupToShow != null) {
            CoinStoreCollectComponent coinstoreComponent = this.coinstorePopupToShow.GetComponent<CoinStoreCollectComponent>();
            if (coinstoreComponent != null) {
                coinstoreComponent.onStateChange(canCollect);
            }
        }
    }

    /// <summary>
    /// Collects only when allowed. The balance label counts up over two seconds while coins fly
    /// from the collect button.
    /// </summary>
    private void collectPressed() {
        if (AppEnvironment.instance.canCollect()) {
            AppEnvironment.instance.Collect();
            SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound(CollectComponent.COLLECT_SOUND, this.machineSettings.MACHINE_TAG));
            this.machineGUI.setBalance(this.player.getBalance(), 2.0f);
            Tools.ShootCoinsAt(this.machineGUI.collectButton.transform.position, this.machineGUI.getBalanceLabelPosition(), 2.0f, 20, this);
            this.updateBetColor();
        }
    }
    
    /// <summary>
    /// Does nothing when auto spin is already off, so it is safe to call repeatedly.
    /// </summary>
    private void StopAutoSpin() {
        if (isAutoSpinOn) {
            isAutoSpinOn = false;
            machineView.setIsAutoSpinOn(false);
            machineGUI.disableAutoSpin();
        }
    }

    /// <summary>
    /// Bet up needs an index below the level's maximum. Bet down needs one above the machine's
    /// minimum. If the level allows 6 bets but the machine has 10, index 5 disables bet up and
    /// marks it locked, because 5 is not the machine's top index 9. Max bet is always enabled.
    /// </summary>
    private void updateBetButtonsState() {
        int maximalBetIndex = getMaximalBetIndex();
        bool isBetUpAvailable = (betIndex < maximalBetIndex);
        bool isBetDownAvailable = (betIndex > LevelComponent.getMinimumIndexbyAmount(machineSettings.MINIMUM_BET));
        bool isLockedForLevel = false;
        if (!isBetUpAvailable) {
            isLockedForLevel = !(betIndex == machineSettings.getMaxBetIndex());
        }
        setBetUpState(isBetUpAvailable, isLockedForLevel);
        setBetDownState(isBetDownAvailable);
        setMaxBetState(true);
    }

    /// <summary>
    /// Line up is available below the full line count, and line down above 1.
    /// </summary>
    private void updateLineButtonsState() {
        refreshGUIBetInfo();
        bool isLineUpAvailable = (activeLines < (int)machineSettings.NUMBER_OF_LINES);
        bool isLineDownAvailable = (activeLines > 1);
        setLineUpState(isLineUpAvailable);
        setLineDownState(isLineDownAvailable);
    }

    private void setLineUpState(bool state) {
        machineGUI.setLineUpButtonState(state);
    }

    private void setLineDownState(bool state) {
        machineGUI.setLineDownButtonState(state);
    }
    
    /// <summary>
    /// The last index of the bets allowed for the level or premium balance. An empty list gives -1.
    /// </summary>
    private int getMaximalBetIndex() {
        if (this.machineSettings.data.currencyType == CurrencyType.PREMIUM_COINS) {
            return this.machineSettings.GetPossiblePremiumBets(this.player.getPremiumBalance()).Count - 1;
        }
        return this.machineSettings.GetPossibleBets(this.player.getLevel()).Count - 1;
    }

    private void setBetUpState(bool state, bool isLocked) {
        machineGUI.setBetUpButtonState(state, isLocked);
    }

    private void setBetDownState(bool state) {
        machineGUI.setBetDownButtonState(state);
    }

    private void setMaxBetState(bool state) {
        machineGUI.setMaxBetButtonState(state);
    }
    
    /// <summary>
    /// lowerBet stops at index 0. The machine minimum is enforced only by the down button's state.
    /// </summary>
    private void betDownPressed() {
        lowerBet();
        refreshGUIBetInfo();
        updateBetButtonsState();
        if (machineSettings.CURRENCY_TYPE == CurrencyType.PREMIUM_COINS) {
            player.setLastPremiumBetIndex(betIndex);
        } else {
            player.setLastBetIndex(betIndex);
        }
        Dictionary<string, string> parameters = new Dictionary<string, string>
        {
            {"Bet", getBet().ToString()}
        };
        AnalyticsManager.sharedManager().reportEvent("Bet Down Pressed", parameters);
        foreach (ISideExperienceDisplayer displayer in sideExperienceDisplayers) {
            displayer.onBetDownPressed();
        }
    }
    
    /// <summary>
    /// Each jackpot tier is shown as active when the bet reaches its minimum bet.
    /// </summary>
    private void refreshJackpots() {
        int bet = getBet();
        foreach (ProgressiveJackpotParams param in GameConfig.data.PROGRESSIVE_JACKPOT_CONFIGURATION.progressiveJackpots) {
            machineGUI.setProgressiveJackpotStatus(param.jackpotType, bet >= param.minimumBet);
        }
    }

    /// <summary>
    /// Wraps around: with 20 lines, pressing at 20 goes to 1. It also stops the win display and
    /// redraws the active lines.
    /// </summary>
    private void linesPressed() {
        if (this.machineSettings.ENABLE_LINE_CONTROL) {
            activeLines++;
            if (activeLines > (int)machineSettings.NUMBER_OF_LINES) {
                activeLines = 1;
            }
            refreshGUIBetInfo();
            refreshGUILineInfo();
            updateLineButtonsState();
            machineView.StopWinCoroutine();
            machineView.ShowAllActiveLines(activeLines);
        }
    }

    /// <summary>
    /// Stays at the maximum line count instead of wrapping.
    /// </summary>
    private void linesUpPressed() {
        if (this.machineSettings.ENABLE_LINE_CONTROL) {
            activeLines++;
            if (activeLines > (int)machineSettings.NUMBER_OF_LINES) {
                activeLines = (int)machineSettings.NUMBER_OF_LINES;
            }
            refreshGUIBetInfo();
            refreshGUILineInfo();
            updateLineButtonsState();
            machineView.StopWinCoroutine();
            machineView.ShowAllActiveLines(activeLines);
        }
    }

    /// <summary>
    /// Never goes below one line.
    /// </summary>
    private void linesDownPressed() {
        if (this.machineSettings.ENABLE_LINE_CONTROL) {
            activeLines--;
            if (activeLines < 1) {
                activeLines = 1;
            }
            refreshGUIBetInfo();
            refreshGUILineInfo();
            updateLineButtonsState();
            machineView.StopWinCoroutine();
            machineView.ShowAllActiveLines(activeLines);
        }
    }
    
    private void refreshGUILineInfo() {
        machineGUI.setLines(activeLines);
    }

    /// <summary>
    /// The eligibility banner shows only when a threshold above 1 is configured. The bet colours
    /// are refreshed every time.
    /// </summary>
    private void refreshGUIBetInfo() {
        machineGUI.setBet(getBet());
        machineGUI.setTotalBet(getBet() * getLines());
        if (machineSettings.MINIMUM_BET_JACKPOT_ELIGIBILITY > 1) {
            bool eligibleForJackpot = getBet() >= machineSettings.MINIMUM_BET_JACKPOT_ELIGIBILITY;
            machineGUI.showJackpotEligibiltyBanner(5,eligibleForJackpot);
        }
        if (machineSettings.data.jackpotConfiguration.hasProgressiveJackpots) {
            refreshJackpots();
        }
        updateBetColor();
    }

    private void betUpPressed() {
        raiseBet();
        handleBetChange();
        foreach (ISideExperienceDisplayer displayer in sideExperienceDisplayers) {
            displayer.onBetUpPressed();
        }
    }

    /// <summary>
    /// The reported bet is the one in place before the raise.
    /// </summary>
    private void maxBetPressed() {
        Dictionary<string, string> parameters = new Dictionary<string, string>
            {
                {"Bet", getBet().ToString()}
            };
        AnalyticsManager.sharedManager().reportEventWithStandardParameters("Max Bet Pressed", parameters);
        raiseBetToMaximum();
        handleBetChange();
        foreach (ISideExperienceDisplayer displayer in sideExperienceDisplayers) {
            displayer.onMaxBetPressed();
        }
    }

    /// <summary>
    /// Saves the index for the machine's currency. Every caller reports "Bet Up Pressed", including
    /// max bet and the lever screen.
    /// </summary>
    private void handleBetChange() {
        refreshGUIBetInfo();
        updateBetButtonsState();
        if (machineSettings.CURRENCY_TYPE == CurrencyType.PREMIUM_COINS) {
            player.setLastPremiumBetIndex(betIndex);
        } else {
            player.setLastBetIndex(betIndex);
        }
        Dictionary<string, string> parameters = new Dictionary<string, string>
            {
                {"Bet", getBet().ToString()}
            };
        AnalyticsManager.sharedManager().reportEvent("Bet Up Pressed", parameters);
    }
    
    /// <summary>
    /// Opens the info screen without filling it. openPayTable adds symbols and pay values.
    /// </summary>
    private void infoPressed() {
        GameObject infoScreenPrefab = ResourceManager.sharedManager.LoadPrefab("InfoScreenPrefab", machineSettings.MACHINE_TAG);
        GameObject infoScreenObj = GameObject.Instantiate(infoScreenPrefab) as GameObject;
        AnalyticsManager.sharedManager().reportEvent("Info Opened");
    }

    /// <summary>
    /// With a lobby, this goes through the exit prompt. Without one, the more-games screen is
    /// queued once its data arrives.
    /// </summary>
    private void moreGamesPressed() {
        if (GameConfig.data.HAS_LOBBY) {
            OnExitStage((shouldDoExitStage) => { if (shouldDoExitStage) { ExitStage(); } });
        } else {
            AdManager.instance.showMoreGames((background, textures) => {
                addPauseLauncher("MoreGames", (moreGamesScreen) => {
                    MoreGamesScreen mScreen = moreGamesScreen.GetComponentInParent<MoreGamesScreen>();
                    List<MoreGamesTileData> tiles = AdManager.instance.getMoreGamesTilesList();
                    mScreen.loadMoreGames(tiles, textures, background);
                });
            });
        }
    }
 
    /// <summary>
    /// Asks before leaving only if some displayer reports progress would be lost. Otherwise the
    /// decision is true at once.
    /// </summary>
    private void OnExitStage(Action<bool> ExitStageDecision) {
        bool shouldPromptProgressLossOnExit = false;
        foreach (ISideExperienceDisplayer displayer in sideExperienceDisplayers) {
            if (displayer.shouldPromptProgressLossOnExit()) {    
                shouldPromptProgressLossOnExit = true;
                break;
            }
        }
        if (shouldPromptProgressLossOnExit) {
            Dialog dialog = DialogManager.sharedManager().displayDialog(DialogManager.ALERT_DIALOG_TYPE, 
                "Exit Slot?", "Yes", "No", machineSettings.MACHINE_TAG);
            dialog.onButton1Press = () => { 
                ExitStageDecision(true); 
            };
            dialog.onButton2Press = () => { 
                ExitStageDecision(false); 
            };
        } else {
            ExitStageDecision(true);
        }
    }

    /// <summary>
    /// Tells every displayer the machine is being left.
    /// </summary>
    private void CleanupBeforeExit() {
        foreach (ISideExperienceDisplayer displayer in sideExperienceDisplayers) {
            displayer.OnMachineExit();
        }
    }
    
    /// <summary>
    /// With a stage loader, this returns to the previous stage if it is a lobby bundle and to
    /// FIRST_STAGE otherwise. Any pending data is stored for that target stage.
    /// </summary>
    private void ExitStage(IStageData data = null) {
        AdManager.instance.showPromotion(AdManager.EXIT_MACHINE_PLACEMENT);
            CleanupBeforeExit();
        if (GameConfig.data.HAS_STAGE_LOADER) {
            string prevPreviousName = AppEnvironment.instance.PreviousStageName;
            if (GameConfig.data.getStageConfiguration(prevPreviousName).assetBundleType != AssetBundleType.Lobby) {
                prevPreviousName = GameConfig.data.FIRST_STAGE;
            }
            if (data != null) {
                AppEnvironment.instance.setPendingStageData(prevPreviousName, data);
            }
            LoadingManager.instance.LoadStage(GameConfig.data.FIRST_STAGE, prevPreviousName, StageOpenTriggerType.OpenedFromAnotherStage);
        } else {
            if (data != null) {
                AppEnvironment.instance.setPendingStageData(GameConfig.data.FIRST_STAGE, data);
            }
            AppEnvironment.instance.ReplaceStage(GameConfig.data.FIRST_STAGE, StageOpenTriggerType.OpenedFromAnotherStage);
        }
    }

    /// <summary>
    /// Collects the store bonus, and coins fly from the saved collect button position.
    /// </summary>
    private void onCoinstoreCollectPress() {
        if (AppEnvironment.instance.canCollectCoinStoreBonus()) {
            AppEnvironment.instance.CollectCoinStoreBonus();
            SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound(CollectComponent.COLLECT_SOUND, this.machineSettings.MACHINE_TAG));
            this.machineGUI.setBalance(this.player.getBalance(), 2.0f);
            Tools.ShootCoinsAt(this.buyButtonPosition, this.machineGUI.getBalanceLabelPosition(), 2.0f, 20, this);
            this.updateBetColor();
        }
    }

    /// <summary>
    /// Can return null when no store is available. It wires the collect component and purchase
    /// crediting, each with a coin animation toward its balance label.
    /// </summary>
    ICoinStoreScreen tryOpenCoinStore(StoreCurrencyType currencyType = StoreCurrencyType.COINS) {
        ICoinStoreScreen coinStore = CoinStoreManager.instance.getCoinStore(machineSettings.MACHINE_TAG, gameObject, currencyType);
        if (coinStore != null) {
            CoinStoreCollectComponent coinStoreCollectComponent = coinStore.getCoinstoreScreenObject().GetComponent<CoinStoreCollectComponent>();
            if (coinStoreCollectComponent != null) {
                this.coinstorePopupToShow = coinStoreCollectComponent.gameObject;
                coinStoreCollectComponent.setCollectState(AppEnvironment.instance.canCollectCoinStoreBonus(), this.player.hasTakenCoinStoreBonus);
                coinStoreCollectComponent.setCollectAmount(AppEnvironment.instance.getCollectCoinStoreAmount());
                coinStoreCollectComponent.onCollect += this.onCoinstoreCollectPress;
                this.buyButtonPosition = coinStoreCollectComponent.collectButton.transform.position;

            }
            AnalyticsManager.sharedManager().reportEventWithStandardParameters("Coin Store Open");
            coinStore.onStorePurchase = (pack, reciept) =>
            {
                if (pack.totalCoins > 0) {
                    Vector3 destination = coinStore.PurchasedItemPosition - new Vector3(0, 0, 1);
                    Vector3 topBarPosition = new Vector3(machineGUI.getBalanceLabelPosition().x,
                        machineGUI.getBalanceLabelPosition().y, destination.z);
                    Tools.ShootCoinsAt(destination, topBarPosition, 1, 7, this);
                    player.addBalance(pack.totalCoins);
                    machineGUI.setBalance(player.getBalance());
                }
                if (pack.premiumCoins > 0) {
                    Vector3 destination = coinStore.PurchasedItemPosition - new Vector3(0, 0, 1);
                    Vector3 topBarPosition = new Vector3(machineGUI.getPremiumBalanceLabelPosition().x,
                        machineGUI.getPremiumBalanceLabelPosition().y, destination.z);
                    Tools.ShootPremiumCoinsAt(destination, topBarPosition, 1, 7, this);
                    player.addPremiumBalance(pack.premiumCoins);
                    machineGUI.setPremiumBalance(player.getPremiumBalance());
                }
                CoinStoreManager.ReportPurchase(player, pack, reciept, coinStore.type.ToString(),
                    GAME_LOCATION_CONSTS.MACHINE_LOCATION, CoinStoreManager.instance.coinStoreSaleId);
            };
            coinStore.onCoinStoreClosed += () => {
            };
            
        }
        return coinStore;
    }

    private void pressCoinStore() {
        ICoinStoreScreen coinStore = tryOpenCoinStore(StoreCurrencyType.COINS);
    }

    private void OnOpenPremiumStore() {
        ICoinStoreScreen coinStore = tryOpenCoinStore(StoreCurrencyType.PREMIUM_COINS);
    }

    /// <summary>
    /// The dynamic screen is used only on coin machines with its data ready. Otherwise the store
    /// opens for the machine's currency. If the store cannot be displayed, an alert appears.
    /// </summary>
    private void openNoMoreCoins() {
        AdManager.instance.ShowInterstitial(AdManager.COIN_STORE_PLACEMENT, true);
        AdManager.instance.showPromotion(AdManager.COIN_STORE_PLACEMENT);
        if (this.dynamicNoMoreCoins.isReadyToDisplay && machineSettings.CURRENCY_TYPE == CurrencyType.COINS) {
            List<CoinPackData> dynamicNoMoreCoinsPacks = dynamicNoMoreCoins.getCoinPacks();
            DynamicNoMoreCoinsScreen noMoreCoinsScreen = DynamicNoMoreCoinsScreen.Create(
                dynamicNoMoreCoinsPacks, transform, machineSettings.MACHINE_TAG);
            dynamicNoMoreCoins.loadDynamicNoMoreCoinsTexture((texture, saleId) => {
                noMoreCoinsScreen.Construct(texture, saleId);
            }, () => {
                noMoreCoinsScreen.Close();
            });
            noMoreCoinsScreen.onOpenCoinStore = () => {
                ICoinStoreScreen coinStoreScreen = this.tryOpenCoinStore(StoreCurrencyType.COINS);
            };
            noMoreCoinsScreen.onPurchase = (pack, reciept, saleId) => {
                SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound(CollectComponent.COLLECT_SOUND, this.machineSettings.MACHINE_TAG));
                if (pack.totalCoins > 0) {
                    Vector3 destination = noMoreCoinsScreen.getPurchasedItemPoistion(pack.coinPackTag) - new Vector3(0, 0, 1);
                    Vector3 topBarPosition = new Vector3(machineGUI.getBalanceLabelPosition().x,
                        machineGUI.getBalanceLabelPosition().y, destination.z);
                    Tools.ShootCoinsAt(destination, topBarPosition, 1, 7, this);
                    player.addBalance(pack.totalCoins);
                    machineGUI.setBalance(player.getBalance());
                }
                if (pack.premiumCoins > 0) {
                    Vector3 destination = noMoreCoinsScreen.getPurchasedItemPoistion(pack.coinPackTag) - new Vector3(0, 0, 1);
                    Vector3 topBarPosition = new Vector3(machineGUI.getPremiumBalanceLabelPosition().x,
                        machineGUI.getPremiumBalanceLabelPosition().y, destination.z);
                    Tools.ShootPremiumCoinsAt(destination, topBarPosition, 1, 7, this);
                    player.addPremiumBalance(pack.premiumCoins);
                    machineGUI.setPremiumBalance(player.getPremiumBalance());
                }
                CoinStoreManager.ReportPurchase(player, pack, reciept, CoinStoreManager.DYNAMIC_NO_MORE_COINS_SOURCE, AdManager.COIN_STORE_PLACEMENT, saleId);
            };
        } else {
            if(CoinStoreManager.instance.canStoreBeDsiplayed){
                if (machineSettings.CURRENCY_TYPE == CurrencyType.PREMIUM_COINS) {
                    ICoinStoreScreen coinStore = this.tryOpenCoinStore(StoreCurrencyType.PREMIUM_COINS);
                } else {
                    ICoinStoreScreen coinStore = this.tryOpenCoinStore(StoreCurrencyType.COINS);
                }
            } else {
                string noCurrencyText = NO_MORE_COINS_TEXT;
                if (machineSettings.CURRENCY_TYPE == CurrencyType.PREMIUM_COINS) {
                    noCurrencyText = NO_MORE_DIAMONDS_TEXT;
                }
                Dialog cannotGiveMoreCoins = DialogManager.sharedManager().displayAlert(
                    DialogManager.PURCHASE_ALERT, noCurrencyText,
                    "Close",
                    machineSettings.MACHINE_TAG);
            }
        }
    }

    /// <summary>
    /// Works only on CLIFFHANGER machines with sticky wilds. While wilds stick, each new index-10
    /// cell gets a wild overlay and the stick sound plays at most once per call. Otherwise every
    /// overlay is destroyed and the map cleared.
    /// </summary>
    private void setStickyWildEffects() {
        bool wasStickySoundPlayed = false;
        if (machineSettings.MACHINE_TYPE == MachineType.CLIFFHANGER) {
            if (machineSettings.ENABLE_STICKY_WILDS && StickyWildSymbols != null) {
                SpinService spService = spinService as SpinService;
                List<Reel> reels = machineView.getReelSystem().reelsList;
                List<string> WildSymbols = machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames(SYMBOLS.WILD);
                if (spService.stickWilds) {
                    for (int i = 0; i < reels.Count; i++) {
                        for (int j = 0; j < reels[i].symbolList.Count; j++) {
                            if (StickyWildSymbols.ContainsKey(new Vector2(i, j))) {
                                continue;
                            }
                            if (reels[i].symbolList[j].symbolIndex == 10) {
                                AudioClip clip = null;
                                if (!wasStickySoundPlayed) {
                                    clip = ResourceManager.sharedManager.LoadSound("stickeyWild", machineSettings.MACHINE_TAG);
                                    wasStickySoundPlayed = true;
                                }

                                Symbol symbol = machineView.getReelSystem().InstantiateSymbol(machineSettings.MACHINE_TAG);
                                GameObject stickyWildObj = symbol.gameObject;
                                stickyWildObj.transform.position = reels[i].symbolList[j].transform.position + new Vector3(0, 0, -1);
                                symbol.setSymbol(10, WildSymbols, machineSettings.HEIGHT_CONFIGURATION);
                                SymbolAnimator.StickyWildSpinEffect(stickyWildObj);
                                GameObject stickyWildFX = SymbolAnimator.AddStickyWildLightEffect(stickyWildObj, machineSettings.MACHINE_TAG);
                                StickyWildSymbols.Add(new Vector2(i, j), stickyWildObj);
                                AudioSource source = SoundManager.sharedManager().playEffectFromClip(clip); 
                            }
                        }
                    }
                    foreach (GameObject ret in StickyWildSymbols.Values) {
                        SymbolAnimator.StickyWildSpinEffect(ret);
                    }
                } else {
                    foreach (GameObject ret in StickyWildSymbols.Values) {
                        machineView.getReelSystem().DestroySymbol(ret);
                    }

                    StickyWildSymbols.Clear();
                }
            }
        }
    }
    
    /// <summary>
    /// An unknown sack type logs an error and releases the transition key, so the spin can carry
    /// on.
    /// </summary>
    private void showFlyingSack(long winAmount, SackWinType sackType) {
        GameObject prefab = null;
        if (sackType == SackWinType.SMALL) {
            prefab = ResourceManager.sharedManager.LoadPrefab("FlyingSackSmall", machineSettings.MACHINE_TAG);
        } else if (sackType == SackWinType.BIG) {
            prefab = ResourceManager.sharedManager.LoadPrefab("FlyingSackBig", machineSettings.MACHINE_TAG);
        }
        if (prefab == null) {
            LogManager.sharedManager.LogError("PREFAB IS NULL");
            machineView.Continue(PAUSE_FL_TRANSITION_REFERENCE);
            return;
        }
        GameObject flyingSackScreenObj = Instantiate(prefab) as GameObject;
        IFlyingSackScreen flyingSackScreen = (IFlyingSackScreen)flyingSackScreenObj.GetComponent(typeof(IFlyingSackScreen));
        flyingSackScreen.setOnClosedAction(onFlyingSackEnd);
        // The sack starts from the win and the total bet.
        flyingSackScreen.setInitialCoinAmount(winAmount, getBet() * getLines());
        flyingSackScreen.informAboutCoinTargetPosition(machineGUI.getWinTextPosition());
        flyingSackScreen.StartMoving();
    }

    /// <summary>
    /// The spin service records the catch, and the result is updated. The amount the screen reports
    /// is added to the shown win before the pause is released.
    /// </summary>
    private void onFlyingSackEnd(long flyingSackWinAmount, bool didCatch) {
        ISpinResult changeWinSpinResult = spinService.addFlyingSackToSpinResult(didCatch, flyingSackWinAmount);
        machineView.changeSpinResult(changeWinSpinResult);
        winAmountDisplayed += flyingSackWinAmount;
        machineGUI.setWinAmount(winAmountDisplayed);
        machineView.Continue(PAUSE_FL_TRANSITION_REFERENCE);
    }
    
    /// <summary>
    /// The win is added and the view continued only when the close button is pressed.
    /// </summary>
    private void showBonusWin(long i_BonusWin) {
        WinBonusScreen bonusScreen = WinBonusScreen.Create(this.machineSettings.MACHINE_TAG, gameObject);
        bonusScreen.BonusWin = i_BonusWin; 
        bonusScreen.onClosePressed += () => {
            winAmountDisplayed += i_BonusWin;
            machineGUI.setWinAmount(winAmountDisplayed);
            machineView.Continue(); 
        };
    }
    
    /// <summary>
    /// Big, mega and ultra wins each load their own additive scene. Any other type yields null,
    /// which waits one frame. The screen's close continues the view.
    /// </summary>
    IEnumerator showBigWin(long i_WinAmount, BIG_WIN_TYPE bigWinType) {
        UnityEngine.AsyncOperation sceneLoadingOperation = null;
        if (machineSettings.data.useScenesInsteadOfScreens) {
            sceneLoadingOperation = null;
            switch (bigWinType) {
                case BIG_WIN_TYPE.BIG_WIN: {
                    sceneLoadingOperation = Application.LoadLevelAdditiveAsync(BigWinData.BIG_WIN_SCREEN_SCENE_PACK);
                    break;
                }
                case BIG_WIN_TYPE.MEGA_WIN: {
                    sceneLoadingOperation = Application.LoadLevelAdditiveAsync(BigWinData.MEGA_WIN_SCREEN_SCENE_PACK);
                    break;
                }
                case BIG_WIN_TYPE.ULTRA_WIN: {
                    sceneLoadingOperation = Application.LoadLevelAdditiveAsync(BigWinData.ULTRA_WIN_SCREEN_SCENE_PACK);
                    break;
                }
            }
            yield return sceneLoadingOperation;
        }
        IBigWinScreen bigwinScreen = BigWinScreenFactory.Create(machineSettings, bigWinType, i_WinAmount, gameObject);
        bigwinScreen.Show(() =>
        {
            this.machineView.Continue();
            UniRate.Instance.LogEvent(true);
        });
        switch (bigWinType) {
            case BIG_WIN_TYPE.BIG_WIN: {
                AdManager.instance.showPromotion(AdManager.BIG_WIN_PLACEMENT);
                break;
            }
            case BIG_WIN_TYPE.MEGA_WIN: {
                AdManager.instance.showPromotion(AdManager.MEGA_WIN_PLACEMENT);
                break;
            }
            case BIG_WIN_TYPE.ULTRA_WIN: {
                AdManager.instance.showPromotion(AdManager.ULTRA_WIN_PLACEMENT);
                break;
            }
        }
    }

    private void openSettings() {
        ISettingsScreen settingsScreen = SettingsScreen.Create(this.machineSettings.MACHINE_TAG, this.player.getDeviceId(),
            this.gameObject, this.player, true);
        settingsScreen.onMoreCoins += this.openFreeCoinsPromotionScreen;
        AnalyticsManager.sharedManager().reportEvent("Settings Opened");
    }
    
    /// <summary>
    /// The connect reward is level × multiplier; for example, level 12 with a multiplier of 100
    /// gives 1200. The video reward is always 0 here.
    /// </summary>
    private void openFreeCoinsPromotionScreen() {
        int levelReward = AppEnvironment.instance.getCollectAmountForLevel(this.player.getLevel());
        int facebookReward = this.player.getLevel() * GameConfig.data.FACEBOOK_CONNECT_REWARD_LEVEL_MULTIPLIER;
        int videoReward = 0;
        MoreCoinsScreen screen = MoreCoinsScreen.Create(this.machineSettings.MACHINE_TAG, this.player, levelReward, facebookReward, videoReward,
            onFreeCoinsVideoPromotionSeen, onFacebookConnectFBPromotionScreen);
        AnalyticsManager.sharedManager().reportEvent("More Coins Opened");
    }

    /// <summary>
    /// Sprites come from the first symbol of the first reel.
    /// </summary>
    private void openPayTable() {
        GameObject infoScreenPrefab = ResourceManager.sharedManager.LoadPrefab("InfoScreenPrefab", machineSettings.MACHINE_TAG);
        GameObject infoScreenObj = GameObject.Instantiate(infoScreenPrefab) as GameObject;
        IInfoScreen infoScreen = (IInfoScreen)infoScreenObj.GetComponent(typeof(IInfoScreen));
        if (infoScreen != null) {
            infoScreen.setSymbolSprites(this.machineView.getReelSystem().reelsList[0].symbolList[0].sprite.Collection);
            infoScreen.setPayValues(this.spinService.getPayTable);
        }

        AnalyticsManager.sharedManager().reportEvent("Info Opened");
    }

    /// <summary>
    /// Pauses the view before queuing, so it stays paused until onGambleEnd continues it.
    /// </summary>
    private void openGambleScreen() {
        machineView.Pause();
        machineView.StopWinCoroutine();
        addPauseLauncher("GambleScreen", (gambleScreen) => {
            GameObject screenObj = gambleScreen.gameObject;
            IGambleScreen gambleScreenComp =
                (IGambleScreen) screenObj.GetComponent(typeof (IGambleScreen));
            if (gambleScreenComp != null) {
                gambleScreenComp.Show(spinService.LastWinAmount, machineSettings.CONSTANT_GAMBLE_PAYOUT);
                gambleScreenComp.onGamble += gamble;
                gambleScreenComp.onScreenClose += onGambleEnd;
            }
            AnalyticsManager.sharedManager().reportEvent("Gamble Opened", Reporter.makeStandardReport(player));
        });
    }

    private IGambleResult gamble(float odds, long bet) {
        return this.spinService.gamble(odds, bet);
    }

    /// <summary>
    /// A bet of 0 means nothing was gambled, so the shown win is left as it was.
    /// </summary>
    private void onGambleEnd(IGambleResult result) {
        if (machineView.isPaused()) {
            machineView.Continue();
        }
        if (result.bet != 0) {
            winAmountDisplayed = result.winAmount;
            machineGUI.setWinAmount(winAmountDisplayed);
            machineGUI.setBalance(player.getBalance());
            // The win is gambled: it cannot be gambled again.
            machineGUI.DisableGambleButton();
        }
    }

    /// <summary>
    /// Asks for approval on the first premium spin. Otherwise it spins at the chosen speed.
    /// </summary>
    private void spinPressed(SPIN_SPEED_SETTINGS speed) {
        chosenSpinSpeed = speed;
        if (shouldPromptPremiumCoinSpin()) {
            promptSpinPremiumCoinsFirstTime();
        } else {
            spin();
        }
    }

    private void onSpinspeedChanged(SPIN_SPEED_SETTINGS newSpeed) {
        Dictionary<string, string> parameters = new Dictionary<string, string>
        {
            {"Speed", newSpeed.ToString()}
        };
        AnalyticsManager.sharedManager().reportEventWithStandardParameters("Speed Changed", parameters);
        chosenSpinSpeed = newSpeed;
    }

    /// <summary>
    /// Jumps to the highest index the level or premium balance allows.
    /// </summary>
    private void raiseBetToMaximum() {
        if (this.machineSettings.data.currencyType == CurrencyType.PREMIUM_COINS) {
            betIndex = this.machineSettings.GetPossiblePremiumBets(this.player.getPremiumBalance()).Count - 1;
        } else {
            betIndex = this.machineSettings.GetPossibleBets(this.player.getLevel()).Count - 1;
        }
    }

    public void raiseBet() {
        if (this.machineSettings.data.currencyType == CurrencyType.PREMIUM_COINS) {
            if (this.betIndex < this.machineSettings.GetPossiblePremiumBets(this.player.getPremiumBalance()).Count - 1) {
                this.betIndex++;
            }
        } else {
            if (this.betIndex < this.machineSettings.GetPossibleBets(this.player.getLevel()).Count - 1) {
                this.betIndex++;
            }
        }
    }

    public void lowerBet() {
        if (this.betIndex > 0) {
            this.betIndex--;
        }
    }

    /// <summary>
    /// Returns 1 for any index outside the list, including -1.
    /// </summary>
    public int getBet() {
        if (this.machineSettings.data.currencyType == CurrencyType.PREMIUM_COINS) {
            if (this.betIndex >= 0 && this.betIndex < this.machineSettings.GetPossiblePremiumBets(this.player.getPremiumBalance()).Count) {
                int bet = this.machineSettings.GetPossiblePremiumBets(this.player.getPremiumBalance())[this.betIndex];
                return bet;
            }
        } else {
            if (this.betIndex >= 0 && this.betIndex < this.machineSettings.GetPossibleBets(this.player.getLevel()).Count) {
                int bet = this.machineSettings.GetPossibleBets(this.player.getLevel())[this.betIndex];
                return bet;
            }
        }
        return 1;
    }

    public int getLines() {
        if (isLineControlEnabled == false) {
            return (int)machineSettings.NUMBER_OF_LINES;
        }
        return activeLines;
    }

    private bool isReelsStartedMoving() {
        return machineView.IsSpinAnimationInProgress();
    }
    
    /// <summary>
    /// Does nothing unless the reels are animating. A single reel is stopped by its index value.
    /// </summary>
    private void StopSpin(eReel reel) {
        if (!isReelsStartedMoving())
            return;

        LogManager.sharedManager.Log("*** STOP SPIN PRESSED ***");

        machineGUI.DisableSpinButton();

        isStopAvailable = true;

        if (reel == eReel.All) {
            for (int i = 0; i < machineTableSetting.numOfColumns; i++) {
                machineView.StopReelMovement(i);
            }
        } else {
            machineView.StopReelMovement((int)reel);
        }
    }

    /// <summary>
    /// Only true while line results are showing.
    /// </summary>
    private bool IsOKToSpin() {
        return machineView.IsDisplayingLineResults();
    }

    /// <summary>
    /// With stop enabled, a press in a spin that was already stopped is ignored until line results
    /// show. During auto spin it ends auto spin, and in manual play it stops all reels. With stop
    /// disabled, a manual press during a spin is ignored.
    /// </summary>
    private void spin() {
        machineGUI.DisableGambleButton();
        if (isSpinEndNeeded) {
            if (isGameInProgress && isStopAvailable && !IsOKToSpin()) {
                return;
            }
            if (isGameInProgress && !isStopAvailable && isAutoSpinOn) {
                isStopAvailable = true;
                StopAutoSpin();
                if (isSpinEndNeeded) {
                    if (machineView.IsSpinAnimationInProgress()) {
                        machineGUI.DisableSpinButton();
                    }
                }
            } else if (isSpinEndNeeded && isGameInProgress && !isStopAvailable && !isAutoSpinOn) {
                if (machineSettings.MACHINE_TYPE != MachineType.CASCADE) {
                    AnalyticsManager.sharedManager().reportEventWithStandardParameters("Stop Spin Pressed");
                }
                StopSpin(eReel.All);
            } else {
                performSpin();
            }
        } else {
            if (isGameInProgress == true && isAutoSpinOn == false) {
                return;
            }

            if (isGameInProgress == true && isAutoSpinOn == true) {
                isStopAvailable = true;
                StopAutoSpin();
                return;
            }

            performSpin();
        }
    }

    /// <summary>
    /// Premium machines check and show only the per-line bet, while coin machines use bet × lines.
    /// Failing the check ends auto spin and opens the no-more-coins flow.
    /// </summary>
    private void performSpin() {
        setStickyWildEffects();
        if (machineSettings.HAS_SPIN_START_SOUND) {
            SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("SpinStart_" + machineSettings.MACHINE_TAG, machineSettings.MACHINE_TAG));
        }
        int bet = getBet();
        bool isAbleToBet = false;
        int betWithLines = (int)(bet * getLines());
        if (machineSettings.data.currencyType == CurrencyType.PREMIUM_COINS) {
            isAbleToBet = player.canPremiumBet(bet);
        } else if (machineSettings.data.currencyType == CurrencyType.COINS) {
            isAbleToBet = player.canBet(betWithLines);
        }
     
        if (isAbleToBet) {
            isStopAvailable = false;
            if (isSpinEndNeeded && !isAutoSpinOn) {
                if (machineSettings.MACHINE_TYPE == MachineType.CLASSIC || machineSettings.MACHINE_TYPE == MachineType.CLIFFHANGER) {
                    machineGUI.spinButton.SetButtonText("Spinning...");
                }
            }
            if (machineSettings.data.currencyType == CurrencyType.PREMIUM_COINS) {
                machineGUI.setPremiumBalance(this.player.getPremiumBalance() - bet);
            } else {
                machineGUI.setBalance(this.player.getBalance() - bet * getLines());
            }
            ISpinResult result = spinService.spin(bet, getLines());
            // The shown win restarts at 0. If a refresh is pending, it is stopped and the label
            // cleared now.
            winAmountDisplayed = 0;
            if (lineWinGainAnimator != null) {
                lineWinGainAnimator.Reset();
            }
            if (resetWinAmountCoroutine != null) {
                StopCoroutine(resetWinAmountCoroutine);
                machineGUI.setWinAmount(winAmountDisplayed);
            }
            resetWinAmountCoroutine = StartCoroutine(ResetWinAmountCoroutine());
            machineGUI.setButtonsToInSpinState(true, machineSettings.MACHINE_TYPE, machineSettings.ENABLE_STOP_SPIN);
            isGameInProgress = true;
            if (isAutoSpinOn) {
                machineView.show(result, DirectorDisplayBehaviour.AUTO_SPIN_DISPLAY, chosenSpinSpeed);
            } else {
                machineView.show(result, chosenSpinSpeed);
            }

            SoundManager.sharedManager().playSpinSound();
            AnalyticsManager.sharedManager().reportEvent("Spin", null);
            foreach (ISideExperienceDisplayer displayer in sideExperienceDisplayers) {
                displayer.DisplaySideExperienceOnSpinStart(result);
            }
            if (slidingObject != null) {
                slidingObject.Disable();
            }
        } else {
            if (isAutoSpinOn) {
                StopAutoSpin();
            }
            LogManager.sharedManager.Log("Show No More Coins");
            openNoMoreCoins();
            AnalyticsManager.sharedManager().reportEventWithStandardParameters("No More Coins");
        }
    }

    /// <summary>
    /// After one second, shows whatever the spin has added by then.
    /// </summary>
    IEnumerator ResetWinAmountCoroutine() {
        yield return new WaitForSeconds(1);
        machineGUI.setWinAmount(winAmountDisplayed);
        resetWinAmountCoroutine = null;
    }

    /// <summary>
    /// Returns null when there is no follow-up spin. Displayers may force default speed or turn off
    /// stopping for the chain.
    /// </summary>
    private ISpinResult onNextSpinRequest() {
        ISpinResult nextSpin = null;
        int lines = getLines();
        int bet = getBet();
        if (spinService.hasFollowUpSpin()) {
            if (spinService.isFollowUpSpinScatter()) {
                machineGUI.setFreeSpins(spinService.getCurrentFreeSpins());
            }
            
            foreach (ISideExperienceDisplayer displayer in sideExperienceDisplayers) {
                displayer.DisplaySideExperienceOnFollowUpSpin(nextSpin);
                if (displayer.shouldDisableQuickSpin) {
                    machineView.overrideSpinSpeedThisSpin(SPIN_SPEED_SETTINGS.DEFAULT);
                }
                if (displayer.shouldDisableStopSpin) {   
                    this.isSpinEndNeeded = false;
                    machineGUI.DisableSpinButton();
                }
            }
            nextSpin = spinService.spin(bet, lines);
        }
        return nextSpin;
    }
    
    /// <summary>
    /// Marks the indication as seen on the first query, so only that first call returns true.
    /// </summary>
    private bool shouldPromptPremiumCoinSpin() {
        bool shouldPromptPremiumCoinSpin = false;
        if (machineSettings.data.currencyType.Equals(CurrencyType.PREMIUM_COINS)) {
            shouldPromptPremiumCoinSpin = !this.player.seenPremiumCoinsSpinIndication;
            this.player.seenPremiumCoinsSpinIndication = true;
        }
        return shouldPromptPremiumCoinSpin;
    }

    /// <summary>
    /// Auto spin uses its own approval handler.
    /// </summary>
    private void promptSpinPremiumCoinsFirstTime(bool isAutoSpin = false) {
        GameObject premiumCoinIndicationObj = GameObject.Instantiate(ResourceManager.sharedManager.LoadPrefab("PremiumCoinSpinIndicationPrefab", machineSettings.MACHINE_TAG)) as GameObject;
        PremiumCoinSpinIndicationScript premiumCoinScript = premiumCoinIndicationObj.GetComponent<PremiumCoinSpinIndicationScript>();
        if (isAutoSpin) {
            premiumCoinScript.onPremiumSpinApprovalClick += onPremiumSpinDecisionAutoSpin;
        } else {
            premiumCoinScript.onPremiumSpinApprovalClick += onPremiumSpinDecision;
        }
    }

    private void onPremiumSpinDecision(bool spinDecision) {
        if (spinDecision) {
            this.spin();
        }
    }

    private void onPremiumSpinDecisionAutoSpin(bool spinDecision) {
        if (spinDecision) {
            AnalyticsManager.sharedManager().reportEventWithStandardParameters("Auto Spin Button");
            isAutoSpinOn = true;
            machineView.setIsAutoSpinOn(true);
            SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("AutoSpinBtn_" + machineSettings.MACHINE_TAG, machineSettings.MACHINE_TAG));
            machineGUI.showAutoSpin();
            spin();
        }
    }

    /// <summary>
    /// The machine jackpot grows by jackpotRisePerTick each interval. For example, 0.1 s left with
    /// 3 s intervals carries over as 0.1.
    /// </summary>
    void Update() {
        if (GameConfig.data != null) {
            if (this.machineSettings.JACKPOT_CONFIGURATION.hasJackpot) {
                this.jackpotInterval += Time.deltaTime;
                if (this.jackpotInterval > machineSettings.JACKPOT_CONFIGURATION.jackpotRiseIntervalSeconds) {
                    this.jackpotInterval -= machineSettings.JACKPOT_CONFIGURATION.jackpotRiseIntervalSeconds;
                    this.machineData.Jackpot += machineSettings.JACKPOT_CONFIGURATION.jackpotRisePerTick;
                    machineGUI.setJackpot(this.machineData.Jackpot);
                }
                if (this.machineSettings.JACKPOT_CONFIGURATION.shouldPeekJackpot) {
                    this.jackpotPeekInterval += Time.deltaTime;
                    if (this.jackpotPeekInterval > this.machineSettings.JACKPOT_CONFIGURATION.jackpotPeekIntervalSeconds) {
                        this.jackpotPeekInterval -= machineSettings.JACKPOT_CONFIGURATION.jackpotPeekIntervalSeconds;
                        machineGUI.popOutJackpotBar(10);  
                    }
                }
            }
        }
        
        // While stop is enabled and not yet used, the spin button is enabled only while reels
        // animate.
        if (this.isSpinEndNeeded && this.isGameInProgress && !this.isAutoSpinOn) {
            if (this.isStopAvailable == false) {
                if (!this.machineView.IsSpinAnimationInProgress()) {
                    this.machineGUI.DisableSpinButton();
                }
            }
            if (this.isStopAvailable == false) {
                if (this.machineView.IsSpinAnimationInProgress()) {
                    this.machineGUI.EnableSpinButton();
                }
            }
        }

        // Every interval, each progressive tier grows by its own amount.
        if (GameConfig.data != null && this.machineSettings.data.jackpotConfiguration.hasProgressiveJackpots) {
            this.jackpotInterval += Time.deltaTime;
            if (this.jackpotInterval > GameConfig.data.PROGRESSIVE_JACKPOT_CONFIGURATION.jackpotRiseIntervalSeconds) {
                this.jackpotInterval -= GameConfig.data.PROGRESSIVE_JACKPOT_CONFIGURATION.jackpotRiseIntervalSeconds;

                ProgressiveJackpotParams[] jackpotConfigs = GameConfig.data.PROGRESSIVE_JACKPOT_CONFIGURATION.progressiveJackpots;
                for (int i = 0; i < jackpotConfigs.Length; i++) {
                    var jackpotConfig = jackpotConfigs[i];
                    switch (jackpotConfig.jackpotType) {
                        case eJackpotType.BRONZE:
                            player.BronzeJackpot += jackpotConfig.jackpotRisePerTick;
                            machineGUI.setProgressiveJackpotAmount(jackpotConfig.jackpotType, player.BronzeJackpot);
                            break;
                        case eJackpotType.SILVER:
                            player.SilverJackpot += jackpotConfig.jackpotRisePerTick;
                            machineGUI.setProgressiveJackpotAmount(jackpotConfig.jackpotType, player.SilverJackpot);
                            break;
                        case eJackpotType.GOLD:
                            player.GoldJackpot += jackpotConfig.jackpotRisePerTick;
                            machineGUI.setProgressiveJackpotAmount(jackpotConfig.jackpotType, player.GoldJackpot);
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Polls again each time the app resumes.
    /// </summary>
    void OnApplicationPause(bool isApplicationPaused) {
        if (!isApplicationPaused) {
            if (this.dynamicNoMoreCoins != null) {
                this.dynamicNoMoreCoins.pollServer(player);
            } else {
                LogManager.sharedManager.LogError("Dynamic No More Coins: Could not poll from server, data is null");
            }
        }
    }

    /// <summary>
    /// Ad and rating handlers are removed only while those managers still exist.
    /// </summary>
    void OnDisable() {
        AppEnvironment.instance.onCollectChange -= new Action<string, bool>(this.collectChange);
        AppEnvironment.instance.onCoinStoreCollectChange -= new Action<string, bool>(this.onCoinStoreCollectChange);
        AppEnvironment.instance.onSpecialGift -= new Action<SpecialGift>(this.onSpecialGift);
        AppEnvironment.instance.onSyncedFromServer -= new Action(OnSyncFromServer);
        if (!AdManager.wasDestroyed) {
            AdManager.instance.onShowNetworkInterstital -= new Action<Texture2D, InterstitialData> (onShowInterstital); 
            AdManager.instance.onSalePromoDisplay -= new Action<Texture2D>(this.onSalePromoDisplay);
            AdManager.instance.onShowPromotion -= new Action<IPromotionData, string>(this.onShowPromotion);
        }
        if (!UniRate.wasDestroyed) {
            UniRate.Instance.OnPromptedForRating -= ShowRateWindow;
        }
        ResourceManager.sharedManager.onLanguageChange -= new System.EventHandler(onLanguageChange);
        machineView.onDisplayResult                  -= new MachineView.OnDisplayResult(onSpinResultDisplay);
        machineView.onWin                            -= new MachineView.winCallback(onWin);
        machineView.onSpinEnd                        -= new MachineView.spinEndCallback(spinEnded);
        machineView.onSpinStart                      -= new MachineView.spinStartCallback(spinStarted);
        machineView.onNextSpinRequest                -= new MachineView.OnNextSpinRequest(onNextSpinRequest);
        machineView.onStopSpinAvailable              -= new MachineView.OnStopSpinAvailable(onStopSpinAvailableToPerform);
        machineView.onSpinAnimationEnd               -= new MachineView.OnSpinAnimationEnd(spinAnimationEnded);
        machineView.onPauseSpot                      -= new Action(onPauseSpot);
        machineGUI.onBetDownPressed                  -= new MachineGUI.betDownPressed(betDownPressed);
        machineGUI.onBetUpPressed                    -= new MachineGUI.betUpPressed(betUpPressed);
        machineGUI.onMaxBetPressed                   -= new MachineGUI.maxBetPressed(maxBetPressed);
        machineGUI.onSpinPressed                     -= new MachineGUI.spinPressed(spinPressed);
        machineGUI.onSpeedChangedDuringAutoSpin      -= new MachineGUI.OnSpeedChangedDuringAutoSpin(onSpinspeedChanged);
        machineGUI.onCollectPressed                  -= new MachineGUI.collectPressed(collectPressed);
        machineGUI.onMoreGamesPressed                -= new MachineGUI.moreGamesPressed(moreGamesPressed);
        machineGUI.onOpenStorePressed                -= new MachineGUI.openStorePressed(pressCoinStore);
        machineGUI.onSettingsPressed                 -= new MachineGUI.settingsPressed(openSettings);
        machineGUI.onAutoSpin                        -= new Action(onAutoSpin);
        machineGUI.onAutoSpinStopped                 -= new Action(StopAutoSpin);
        machineGUI.onMoreCoinsPressed                -= new MachineGUI.moreGamesPressed(openFreeCoinsPromotionScreen);       
    }
}
}
