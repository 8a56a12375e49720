/*
 * Runs one slot-machine spin from its start to the end of its win display. A caller first runs
 * Construct, which hooks up the line animator, the spin animator and the reel callbacks, and
 * builds the side-experience directors from the machine settings. startSpin then resets the
 * per-spin state and, through beginSpin, starts the reel animation and collects side-experience
 * wins. When the spin animator reports the end of the animation, onSpinAnimationEnd starts the win
 * display coroutine for the machine type, which raises wins through onWinCallBack and ends with
 * onSpinEnd through EndSpin. Pause and Continue share one keyed pause flag, and the display
 * coroutines wait on it at each PauseSpot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MelriRia;
using SimpleCoroutines;
using System.Linq;
using CJ.Run;
using GoEase;

public partial class SpinDirector : MonoBehaviour
{
    #region Private variables

    /// <summary>
    /// Relative speed passed to the line animator when ShowAllActiveLines draws the active lines.
    /// </summary>
    private const float LINE_RELATIVE_SPEED = 0.5f;

    /// <summary>
    /// Invoked by PauseSpot only when a pause is already active as the display routine reaches a
    /// pause point.
    /// </summary>
    public Action onPauseSpotEnter;

    /// <summary>
    /// Set when a scatter run ends, so the next run's first spin skips the entry-point animation;
    /// handleScatterPreSpinAnimation clears it once that spin is seen.
    /// </summary>
    private bool firstspin = true;

    protected MelriRia.ISpinAnimator spinAnimator;

    protected LineAnimator m_lineAnimator;
    protected IEntryPointsAnimator m_EntryPointsAnimations;
    protected MelriRia.ReelSystem reelSystem;
    /// <summary>
    /// Wins queued for each display position. Construct adds all eight keys up front, because
    /// clearAllSideExperienceWins and DisplaySideExperienceWins read the dictionary by key without
    /// checking.
    /// </summary>
    private Dictionary<SideExperienceWinPosition, List<IWin>> sideExperienceWins = new Dictionary<SideExperienceWinPosition, List<IWin>>();
    private List<MelriRia.ISideExperienceDirector> sideExperienceDirectors = new List<ISideExperienceDirector>();
    /// <summary>
    /// Speed of the most recent beginSpin, handed back to onSpinEnd listeners by EndSpin.
    /// </summary>
    private SPIN_SPEED_SETTINGS speedLastSpin;
    /// <summary>
    /// One-shot speed override. beginSpin uses it when hasOverrideSpeedThisSpin is set and then
    /// clears the flag, so the override lasts for one spin only.
    /// </summary>
    private SPIN_SPEED_SETTINGS overrideSpeedThisSpin;
    private bool hasOverrideSpeedThisSpin;
    protected ISpinResult spinResult;
    /// <summary>
    /// Index into lineWinsList of the line the classic routine shows. startSpin resets it to 0.
    /// </summary>
    private int currentlyDisplayedLinesIndex;
    /// <summary>
    /// Count of special wins already shown. hasSpecialResultToDisplay compares it with
    /// specialWins.Count, and startSpin resets it to 0.
    /// </summary>
    private int currentlyDisplayedWinIndex;

    private DirectorDisplayBehaviour displayBehaviour;
    /// <summary>
    /// Guards EndSpin so onSpinEnd fires at most once between startSpin calls.
    /// </summary>
    private bool spinEndFired;
    private bool isDisplayingLines;
    private bool isDisplayingWins;
    protected bool isAutoSpinOn;
    /// <summary>
    /// Last win display enumerator that was started. It is kept so that startSpin and
    /// StopWinCoroutine can stop it.
    /// </summary>
    private IEnumerator winDisplayRoutine;
    /// <summary>
    /// Set by StopReelMovement and cleared by startSpin. While set, OnReelAnimationEnded shows no
    /// scatter buildup.
    /// </summary>
    private bool skipReelAnim;
    private bool isInScatterSpinAnimation;
    /// <summary>
    /// Free spins still to count for the entry-point scatter animation. It grows by each result's
    /// freeSpins and shrinks by one per spin while that animation is active.
    /// </summary>
    private int numOfScatterSpins;
    private MachineSettings m_machinesettings;
    /// <summary>
    /// Number of reels that have shown a buildup in this spin. It is passed to the line animator as
    /// the buildup step and reset in beginSpin.
    /// </summary>
    private int scatterBuildupCounter;
    private bool pauseActivated;
    /// <summary>
    /// Keys currently holding the pause. pauseActivated stays true while at least one key remains.
    /// </summary>
    private List<string> pauseKeys = new List<string>();

    protected bool isLineSlamming;
    private Dictionary<OddsData.SYMBOLS, int> symbolCountDictionary = new Dictionary<OddsData.SYMBOLS, int>(); //Count per symbol how many times it appeared in current spin
    public event spinEndCallback onSpinEnd;
    public event spinStartCallback onSpinStart;
    public event DisplaySpinResultCallBack displaySpinResultCallBack;
    public event StopSpinCanBePerformed onStopSpinCanBePerformedEvent;
    public event OnSpinAnimationEnd spinAnimationEnd;
    public event winCallBack onWinCallBack;
    #endregion
    #region Ctor

    /// <summary>
    /// Must run before any spin. It wires events, scans the scene for an entry-points animator,
    /// registers every side-experience position, and adds one director per feature enabled in the
    /// settings. The directors are added in the fixed order below, and that order decides both the
    /// order in which their wins are summed and the order in which they decorate line wins.
    /// </summary>
    public void Construct(MelriRia.ISpinAnimator spinAnimator, LineAnimator i_LineAnimator,
        MelriRia.ReelSystem reelSystem, MelriRia.MachineSettings machineSettings)
    {
        m_machinesettings = machineSettings;
        this.m_lineAnimator = i_LineAnimator;
        // Each line the line animator shows comes back through onLineDisplayed, which turns it
        // into an IWin.
        m_lineAnimator.onLineShown += onLineDisplayed;
        // May be null when no active scene object carries an IEntryPointsAnimator, and
        // handleScatterPreSpinAnimation checks for that.
        m_EntryPointsAnimations = findEntryPointsAnimator();
        this.reelSystem = reelSystem;
        this.spinAnimator = spinAnimator;

        sideExperienceWins.Add(MelriRia.SideExperienceWinPosition.AFTER_LINE_DISPLAY, new List<IWin>());
        sideExperienceWins.Add(MelriRia.SideExperienceWinPosition.BEFORE_LINE_DISPLAY, new List<IWin>());
        sideExperienceWins.Add(MelriRia.SideExperienceWinPosition.AFTER_BIG_WIN_DISPLAY, new List<IWin>());
        sideExperienceWins.Add(MelriRia.SideExperienceWinPosition.AFTER_SCATTER_DISPLAY, new List<IWin>());
        sideExperienceWins.Add(MelriRia.SideExperienceWinPosition.AFTER_BONUS_DISPLAY, new List<IWin>());
        sideExperienceWins.Add(MelriRia.SideExperienceWinPosition.AT_SPIN_START, new List<IWin>());
        sideExperienceWins.Add(MelriRia.SideExperienceWinPosition.BEFORE_SCATTER_DISPLAY, new List<IWin>());
        sideExperienceWins.Add(MelriRia.SideExperienceWinPosition.BEFORE_SPIN_END, new List<IWin>());

        // Per-reel end events exist only on the concrete SpinAnimator, so scatter buildup is only
        // wired up when that is the animator's type.
        if (spinAnimator is SpinAnimator)
        {
            ((SpinAnimator)(spinAnimator)).onReelAnimationEnded += OnReelAnimationEnded;
        }

		this.spinAnimator.onSymbolStoppedOnReel += onSymbolStoppedOnReel;
		this.spinAnimator.onAnimationEnd += onSpinAnimationEnd;

        #region Sidexperiences
        // Each flag below adds its director independently, so any mix of features can be active at
        // once.
        if (machineSettings.data.sideExperiencesConfiguration.hasPuzzleSideExperience)
        {
            sideExperienceDirectors.Add(new MelriRia.PuzzleSideExperienceDirector());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasWildDragonSideExperience)
        {
            sideExperienceDirectors.Add(new MelriRia.WildDragonSideExperienceDirector());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasGenieSideExperience)
        {
            sideExperienceDirectors.Add(new MelriRia.GenieSideExperienceDirector());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasSymbolSideBarSideExperience)
        {
            sideExperienceDirectors.Add(new MelriRia.SymbolSideBarSideExperienceDirector());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasCoinRain)
        {
            sideExperienceDirectors.Add(new MelriRia.CoinRainDirector());
        }
        if (machineSettings.data.sideExperiencesConfiguration.expandedWildsConfiguration.hasExpandedWilds)
        {
            sideExperienceDirectors.Add(new MelriRia.WildExpandedSideExperienceDirector());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasJumpingWildsExperience)
        {
            sideExperienceDirectors.Add(new MelriRia.JumpingWildsSideExperienceDirector());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasWildMultiplierSideExperience)
        {
            sideExperienceDirectors.Add(new MelriRia.WildMultiplierSideExperienceDirector());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasFreeSpinsConstReelChangeSideExprerience)
        {
            sideExperienceDirectors.Add(new MelriRia.ConstReelsChangedDuringFreeSpinsSideExperienceDirector());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasSelectConstReelSideExprerience)
        {
            sideExperienceDirectors.Add(new MelriRia.SelectConstReelByItemSideExperienceDirector());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasMatchAnySideExperience)
        {
            sideExperienceDirectors.Add(new MelriRia.MatchAnySideExperienceDirector());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasAllWaysWildSideExperience)
        {
            sideExperienceDirectors.Add(new MelriRia.AllwaysWildSideExperienceDirector());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasRespinSideExperience)
        {
            // The respin, sticky symbols and on-reels wild directors get the reel system passed
            // in; the other directors are created without arguments.
            sideExperienceDirectors.Add(new MelriRia.RespinSideExperienceDirector(reelSystem));
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasSymbolSwappingSideExperience)
        {
            sideExperienceDirectors.Add(new MelriRia.SymbolSwappingSideExperienceDirector());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasSymbolsToWildSideExperience)
        {
            sideExperienceDirectors.Add(new MelriRia.SymbolsToWildSideExperienceDirector());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasStickySymbolsSideExperience)
        {
            sideExperienceDirectors.Add(new MelriRia.StickySymbolsSideExperienceDirector(reelSystem));
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasSymbolOddsScatterChangeSideExperience)
        {
            sideExperienceDirectors.Add(new MelriRia.SymbolOddsScatterChangeSideExperienceDirector());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasSymbolsRewardFreeSpinsExperience)
        {
            sideExperienceDirectors.Add(new MelriRia.SymbolsRewardFreeSpinsSideExperienceDirector());
        }
        if (machineSettings.data.sideExperiencesConfiguration.consecutiveWinsSideExperienceConfiguration.hasConsecutiveWinsSideExperience)
        {
            ConsecutiveWinsSideExperienceDirector hasuGift = new ConsecutiveWinsSideExperienceDirector();
            sideExperienceDirectors.Add(hasuGift);
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasWildPathSideExperience)
        {
            sideExperienceDirectors.Add(new MelriRia.WildPathSideExperienceDirector());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasFreeSpinsNumberGeneratorSideExperience)
        {
            sideExperienceDirectors.Add(new MelriRia.FreeSpinNumberGeneratorDirector());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasOnReelsWildSideExperience)
        {
            sideExperienceDirectors.Add(new MelriRia.OnReelsWildDirector(reelSystem));
        }
        if (machineSettings.data.sideExperiencesConfiguration.additionalFreeSpinsFromSymbolConfiguration.hasAdditionalFreeSpinsFromSymbol)
        {
            MelriRia.AdditionalFreeSpinsSymbolDirector additionalSpins = new MelriRia.AdditionalFreeSpinsSymbolDirector();
            sideExperienceDirectors.Add(additionalSpins);
        }
        // The free spin summary is controlled by the scatter configuration, not by the
        // side-experience configuration.
        if (machineSettings.SCATTER_CONFIGURATION.hasScatterSummaryScreen)
        {
            MelriRia.FreeSpinSummaryDirector freeSpinSummary = new MelriRia.FreeSpinSummaryDirector();
            sideExperienceDirectors.Add(freeSpinSummary);
        }
        #endregion

        // Stage data may add one more director, which ends up last in the list.
        handleStageData(machineSettings.data.instanceStageData.stageData);
    }
    /// <summary>
    /// A null stage data does nothing. Challenge data appends a ChallengeDirector, and every other
    /// type is ignored; each call with challenge data appends another one.
    /// </summary>
    public void handleStageData(IStageData stageData)
    {
        if (stageData != null)
        {
            switch (stageData.getStageDataType())

            {
                case MelriRia.eStageDataType.CHALLENGE_DATA:
                    sideExperienceDirectors.Add(new MelriRia.ChallengeDirector());
                    break;
                default:
                    break;
            }
        }
        
    }

    #endregion
    #region Event Listeners

    /// <summary>
    /// Counts each stopped symbol for this spin and plays its stop sound or particle only while the
    /// symbol can still reach its required count on the reels that remain.
    /// </summary>
    private void onSymbolStoppedOnReel(Symbol symbol)
    {
        int reelIndex = -1;
        // Turns the symbol's index into the enum value at that position in the array returned by
        // Enum.GetValues.
        OddsData.SYMBOLS SymbolIdentifier = (OddsData.SYMBOLS)Enum.GetValues(typeof(OddsData.SYMBOLS)).GetValue(symbol.symbolIndex);

        if (!symbolCountDictionary.ContainsKey(SymbolIdentifier))
            symbolCountDictionary.Add(SymbolIdentifier, 0);

        symbolCountDictionary[SymbolIdentifier]++;

        // Scans every reel, so if the symbol is on none of them reelIndex stays -1.
        for (var i = 0; i < reelSystem.reelsList.Count; i++) //Find the reel the stopped symbol is on
        {
            if (reelSystem.reelsList[i].symbolList.Contains(symbol))
                reelIndex = i;
        }
        // Reels left after this one must be at least the appearances still needed. Example with 5
        // reels: symbol on reel 1 with count 1 and 3 required gives 5-1-1 = 3 >= 3-1 = 2, so it
        // plays; the same symbol first seen on reel 3 gives 1 >= 2, which is false, so it is
        // silent.
        if (reelSystem.reelsList.Count - 1 - reelIndex >= m_machinesettings.SYMBOL_STOP_DEFINITIONS.GetRequiredNumOfAppearanceToWin(SymbolIdentifier) - symbolCountDictionary[SymbolIdentifier])
        {
            //Play the sound only if the symbol had a chance to win

            if (m_machinesettings.SYMBOL_STOP_DEFINITIONS.SymbolHasStoppedSound(SymbolIdentifier))
            {
                int count = symbolCountDictionary[SymbolIdentifier];
                AudioClip clip = m_machinesettings.SYMBOL_STOP_DEFINITIONS.GetSymbolStoppedSound(SymbolIdentifier, count, m_machinesettings.MACHINE_TAG);
                MelriRia.SymbolStopDefinition definition =  m_machinesettings.SYMBOL_STOP_DEFINITIONS.symbolsList.Find(x => x.symbol == SymbolIdentifier);
                // The block key combines the symbol name and the machine tag, so repeats of one
                // symbol on one machine are limited by the definition's interval.
                bool result = MelriRia.SoundManager.sharedManager().playEffectAndBlockForInterval(clip, definition.symbol.ToString() + m_machinesettings.MACHINE_TAG, definition.intervalBetweenSound);
            }
            if (m_machinesettings.SYMBOL_STOP_DEFINITIONS.SymbolHasStoppedParticle(SymbolIdentifier))
            {
                GameObject AnimatedParticle = m_machinesettings.SYMBOL_STOP_DEFINITIONS.GetSymbolParticleEffect(SymbolIdentifier, m_machinesettings.MACHINE_TAG);
                // Each particle is parented to the symbol so it follows the reel motion, and it is
                // destroyed after two seconds.
                GameObject particles = (GameObject)Instantiate(AnimatedParticle);
                particles.transform.parent = symbol.transform;
                particles.transform.localPosition = Vector3.zero;
                Destroy(particles, 2f);
            }
        }

    }

    /// <summary>
    /// Called by SpinAnimator as each reel stops. When scatter buildup is enabled, it shows the
    /// buildup on the next reel once the reels reach the starting scatter reel.
    /// </summary>
    private void OnReelAnimationEnded(int reelIndex)
    {
        if (m_machinesettings.HAS_SCATTER_BUILD_UP)
        {
            int startingReelScatter = ((SpinAnimator) this.spinAnimator).getStartingScatterBuildupReelIndex();
            // A negative starting index means this spin has no buildup.
            if (startingReelScatter < 0)
            {
                return;
            }

            m_lineAnimator.stopPreviousBuildup();

            // Example: with a starting reel of 2, reel 0 is skipped; reel 1 passes (1 >= 1), so
            // the counter becomes 1 and reel 2 is offered a buildup if the configuration lists 2.
            if (0 < reelIndex && (startingReelScatter - 1) <= reelIndex && !skipReelAnim)
            {
                scatterBuildupCounter++;
                int showBuildupOnIndex = reelIndex + 1;
                if (m_machinesettings.data.scatterBuildupConfiguration.reelsToShowScatterBuildupOn.Contains(showBuildupOnIndex))
                {
                    m_lineAnimator.ExecuteScatterBuildUpAnimation(reelIndex + 1, scatterBuildupCounter, 2.0f);
                }
            }
        }
    }


    #endregion
    #region Private Methods

    /// <summary>
    /// Clears any drawn line first, so the active lines are drawn on an empty display.
    /// </summary>
    public void ShowAllActiveLines(int heighestActiveLine)
    {
        m_lineAnimator.clearLine();
        m_lineAnimator.showActiveLines(heighestActiveLine, LINE_RELATIVE_SPEED);
    }

    private IEnumerator lineClearDelayRoutine(float delayDuration)
    {
        yield return new WaitForSeconds(delayDuration);
    }

    /// <summary>
    /// True while any pause key is held through Pause.
    /// </summary>
    public bool isPaused()
    {
        return pauseActivated;
    }

    /// <summary>
    /// Spin animator callback. It notifies spinAnimationEnd listeners, then starts the win display
    /// that matches the machine type.
    /// </summary>
    public void onSpinAnimationEnd()
    {
        if (spinAnimationEnd != null)
        {
            spinAnimationEnd();
        }

        // Slot, cliffhanger and cascade machines use displayWinCoroutine; classic machines first
        // report the result and then run the classic display routine.
        if(m_machinesettings.MACHINE_TYPE == MachineType.SLOT_MACHINE || m_machinesettings.MACHINE_TYPE == MachineType.CLIFFHANGER || m_machinesettings.MACHINE_TYPE == MachineType.CASCADE)
        {
            // Stored so that startSpin and StopWinCoroutine can stop this display if it is still
            // running.
            winDisplayRoutine = displayWinCoroutine();
            StartCoroutine(winDisplayRoutine);
        }
        else if (m_machinesettings.MACHINE_TYPE == MachineType.CLASSIC)
        {           
            // Classic machines report the whole result before the line display starts.
            displaySpinResultCallBack(spinResult);
            winDisplayRoutine = displayWinCoroutineClassic(spinResult);
            var coroutine = StartCoroutine(winDisplayRoutine);
        }
    }

    /// <summary>
    /// Fires onSpinEnd with the result and the speed of the last spin, once per spin. Later calls
    /// do nothing until startSpin clears spinEndFired.
    /// </summary>
    protected void EndSpin()
    {
        if (!spinEndFired)
        {
            spinEndFired = true;
            onSpinEnd(spinResult, speedLastSpin);
        }
    }

    public bool IsDisplayingLines()
    {
        return isDisplayingLines;
    }

    /// <summary>
    /// A stop is possible only while the spin animator is still animating.
    /// </summary>
    public virtual bool canStopAnimationInProgress()
    {
        return spinAnimator.IsAnimatingSpin();
    }

    /// <summary>
    /// Returns a coroutine the caller can yield on. It finishes at once when nothing is paused, and
    /// otherwise waits until every pause key has been released.
    /// </summary>
    public Coroutine PauseSpot()
    {
        if (pauseActivated)
        {
            onPauseSpotEnter();
        }
        return StartCoroutine(PauseRoutine());
    }

    /// <summary>
    /// Checks the pause flag once per fixed update until it clears.
    /// </summary>
    public IEnumerator PauseRoutine()
    {
        while (pauseActivated)
        {
            yield return new WaitForFixedUpdate();

        }
    }
    /// <summary>
    /// Classic-machine display. In order it shows the first winning line with glow and coin
    /// effects, then the jackpot, the big win and the level up, each held for one second, with a
    /// pause point between stages, and it ends the spin last.
    /// </summary>
    private IEnumerator displayWinCoroutineClassic(ISpinResult spinResult)
    {
        bool hasBigWin = spinResult.bigWinType != BIG_WIN_TYPE.NONE;
        bool hasLevelUp = spinResult.hasLevelUp;
        bool hasJackpot = spinResult.hasJackpot;
        // Only auto-spin display waits out the glow or line time; the wider check below decides
        // only whether the spin may end early.
        bool shouldWaitForLineDisplay = displayBehaviour == DirectorDisplayBehaviour.AUTO_SPIN_DISPLAY;
        bool shouldWaitForLineDisplayByMachinesType = displayBehaviour == DirectorDisplayBehaviour.WAIT_FOR_LINE_DISPLAY || displayBehaviour == DirectorDisplayBehaviour.WAIT_FOR_LINE_DISPLAY_DELAY_LOSE || displayBehaviour == DirectorDisplayBehaviour.AUTO_SPIN_DISPLAY;

        //wait for the line winscount to be displayed and spin to end

        yield return PauseSpot();
        //show the winning line

        isDisplayingWins = true;
        isDisplayingLines = true;

        // When the behaviour does not wait for lines and there is no big win or level up,
        // onSpinEnd fires right away, and the EndSpin at the end of the routine does nothing.
        if (!shouldWaitForLineDisplayByMachinesType && !hasBigWin && !hasLevelUp)
        {
            EndSpin();
        }

        if (spinResult.lineWinsList.Count > 0)
        {
            float showGlowTime = 0;
            // Integer ratio of the line win to the bet, for example 1200 / 200 = 6.
            long multi = spinResult.lineWinAmount / spinResult.bet;

            // add to all win with multiplier/bet >= 3
            if (multi >= 3 && multi < 5)
            {
                showGlowTime = 2f;
            }
            else if (multi >= 5 && multi <= 8)
            {
                showGlowTime = 4f;
            }
            else if (multi > 8)
            {
                showGlowTime = 6f;
            }

            float lineAnimationDelay = 0.5f;

            m_lineAnimator.BlinkPayTable(showGlowTime, this);
            // The line is drawn for half a second and then cleared before the symbol and coin
            // effects run.
            m_lineAnimator.showLineWithSquares(spinResult.lineWinsList[currentlyDisplayedLinesIndex]);

            yield return new WaitForSeconds(lineAnimationDelay);
            m_lineAnimator.clearLine();
            //run all the symbol win line animation.


            if (m_machinesettings.SpecialEffects.animateSymbolsOnWin)
            {
                animateSymbolsInARow(currentlyDisplayedLinesIndex);
            }

            if (showGlowTime > 0)
            {
               
                // The last argument is false for a big win, in which case the routine also skips
                // the glow wait below.
                m_lineAnimator.ShootCoinsFromClassicMachine(showGlowTime, this, !hasBigWin);

                if (shouldWaitForLineDisplay && !hasBigWin)
                {
                    yield return new WaitForSeconds(showGlowTime);
                }
            }
            else if (shouldWaitForLineDisplay)
            {
                yield return new WaitForSeconds(1f);
            }
        }
        else
        {
            // A losing spin waits half a second only under the delay-lose behaviour or auto-spin
            // display.
            bool shouldWaitAFrameToDelayEndSpin = (spinResult.lineWinsList.Count == 0 && !hasBigWin);
            if (shouldWaitAFrameToDelayEndSpin)
            {
                if (displayBehaviour == DirectorDisplayBehaviour.WAIT_FOR_LINE_DISPLAY_DELAY_LOSE || shouldWaitForLineDisplay)
                {
                    yield return new WaitForSeconds(0.5f);
                }
            }
        }

        //wait for the lines to be displayed or until the spin animation has started
        yield return PauseSpot();

        //display any special wins that need highlighting
        bool isDisplayingSpecialWins = false;

        // Each special stage runs a two-pass loop: the first pass shows it and waits one second,
        // the second clears it and ends the loop. While paused the loop polls every 0.1 s without
        // moving on.
        while (hasJackpot)
        {
            if (pauseActivated)
            {
                yield return new WaitForSeconds(0.1f);
                continue;
            }

            if (isDisplayingSpecialWins)
            {
                m_lineAnimator.clearLine();
                hasJackpot = false;
            }
            else
            {
                // Only the first special win with the jackpot symbol is drawn, without its
                // squares.
                m_lineAnimator.showLineWithSquares(spinResult.specialWins.Find(a => a.symbolType == OddsData.SYMBOLS.JACKPOT), false);
                isDisplayingSpecialWins = true;
                yield return new WaitForSeconds(1f);
            }
        }
        yield return PauseSpot();

        //show big win animation/amount before showing the winning amount
        bool isDisplayingBigWins = false;
        while (hasBigWin)
        {
            if (pauseActivated)
            {
                yield return new WaitForSeconds(0.1f);
                continue;
            }
            if (isDisplayingBigWins)
            {
                m_lineAnimator.clearLine();
                hasBigWin = false;
            }
            else
            {
                // The big win uses the spin's total win amount, not the line amount alone.
                onWinCallBack(new BigWin(spinResult.winAmount, spinResult.bigWinType));
                isDisplayingBigWins = true;
                yield return new WaitForSeconds(1f);
            }
        }
        yield return PauseSpot();

        //level up win
        bool isDisplayingLevelUp = false;
        while (hasLevelUp)
        {
            if (pauseActivated)
            {
                yield return new WaitForSeconds(0.1f);
                continue;
            }
            if (isDisplayingLevelUp)
            {
                m_lineAnimator.clearLine();
                hasLevelUp = false;
            }
            else
            {
                onWinCallBack(new LevelUp(spinResult.levelUpAmount));
                isDisplayingLevelUp = true;
                yield return new WaitForSeconds(1f);
            }
        }
        yield return PauseSpot();

        EndSpin();
        yield break;
    }

    /// <summary>
    /// Replaces the result that later displays read, for example the bonus and jackpot amounts in
    /// onLineDisplayed.
    /// </summary>
    public void changeSpinResult(ISpinResult spinResult)
    {
        this.spinResult = spinResult;
    }

    /// <summary>
    /// True as soon as any position has a queued win.
    /// </summary>
    private bool hasSideExperienceWins()
    {
        bool hasWins = false;
        foreach (SideExperienceWinPosition winPosition in sideExperienceWins.Keys)
        {
            if (sideExperienceWins[winPosition].Count > 0)
            {
                hasWins = true;
                break;
            }
        }
        return hasWins;
    }

    /// <summary>
    /// A jackpot, any special win not yet shown, a level up, or any queued side-experience win
    /// counts.
    /// </summary>
    protected bool hasSpecialResultToDisplay()
    {
        bool hasLevelUp = spinResult.hasLevelUp;
        bool hasJackpot = spinResult.hasJackpot;
        bool hasSideExperienceWins = this.hasSideExperienceWins();
        bool hasSpecialWinsLeft = (currentlyDisplayedWinIndex < spinResult.specialWins.Count);

        return (hasSpecialWinsLeft || hasLevelUp || hasSideExperienceWins || hasJackpot);
    }

    /// <summary>
    /// Any big win type other than NONE counts.
    /// </summary>
    private bool hasBigWin()
    {
        return (spinResult.bigWinType != BIG_WIN_TYPE.NONE);
    }

    /// <summary>
    /// Match-any calculation always waits for the line display. Otherwise, waiting is done only for
    /// the two wait behaviours and auto-spin display.
    /// </summary>
    private bool getShouldWaitForLineDisplayByMachineType(DirectorDisplayBehaviour currentBehaviour)
    {
        if (m_machinesettings.CALCULATION_TYPE == CalculationType.MATCH_ANY)
        {
            return true;
        }

        return currentBehaviour == DirectorDisplayBehaviour.WAIT_FOR_LINE_DISPLAY ||
            currentBehaviour == DirectorDisplayBehaviour.WAIT_FOR_LINE_DISPLAY_DELAY_LOSE ||
            currentBehaviour == DirectorDisplayBehaviour.AUTO_SPIN_DISPLAY;
    }

    /// <summary>
    /// Match-any calculation never cycles through lines. Otherwise, cycling follows the auto-spin
    /// state passed in.
    /// </summary>
    private bool getShouldCycleThroughLineByMachineType(bool isInAutoSpin)
    {
        if (m_machinesettings.CALCULATION_TYPE == CalculationType.MATCH_ANY)
        {
            return false;
        }
        return isInAutoSpin;
    }

    private Coroutine DisplaySideExperienceWin(ISpinResult spinResult, SideExperienceWinPosition winPosition)
    {
        return StartCoroutine(DisplaySideExperienceWinRoutine(spinResult, winPosition));
    }
    /// <summary>
    /// Raises every non-null queued win for the position within one frame. Unlike
    /// DisplaySideExperienceWins, it leaves the queue filled.
    /// </summary>
    private IEnumerator DisplaySideExperienceWinRoutine(ISpinResult spinResult, SideExperienceWinPosition winPosition)
    {
        foreach (IWin win in sideExperienceWins[winPosition])
        {
            if (win != null)
            {
                onWinCallBack(win);
            }

        }
        yield return null;
    }

    /// <summary>
    /// Raises every non-null queued win for the position synchronously, then empties that queue so
    /// the same wins are not raised twice.
    /// </summary>
    private void DisplaySideExperienceWins(ISpinResult spinResult, SideExperienceWinPosition winPosition)
    {
        foreach (IWin win in sideExperienceWins[winPosition])
        {
            if (win != null)
            {
                onWinCallBack(win);
            }

        }
        sideExperienceWins[winPosition].Clear();
    }

    /// <summary>
    /// Asks every director, in list order, for at most one win at this position and queues any
    /// non-null result. Both line positions have their own director methods, and every other
    /// position uses the generic one.
    /// </summary>
    private void SumUpSideExperiencesForWinPosition(SideExperienceWinPosition winPosition)
    {
        foreach (ISideExperienceDirector sideExperienceDirector in sideExperienceDirectors)
        {
            switch (winPosition)
            {
                case SideExperienceWinPosition.BEFORE_LINE_DISPLAY:
                    IWin beforeLineDisplayWin = sideExperienceDirector.getExperienceWinBeforeLineDisplay(spinResult);
                    if (beforeLineDisplayWin != null)
                        sideExperienceWins[SideExperienceWinPosition.BEFORE_LINE_DISPLAY].Add(beforeLineDisplayWin);
                    break;
                case SideExperienceWinPosition.AFTER_LINE_DISPLAY:
                    IWin afterLineDisplayWin = sideExperienceDirector.getExperienceWinAfterLines(spinResult);
                    if (afterLineDisplayWin != null)
                        sideExperienceWins[SideExperienceWinPosition.AFTER_LINE_DISPLAY].Add(afterLineDisplayWin);
                    break;
                default:
                    IWin win = sideExperienceDirector.getExperienceWinForPosition(spinResult, winPosition);
                    if (win != null)
                        sideExperienceWins[winPosition].Add(win);
                    break;
            }
        }
    }

    /// <summary>
    /// Empties all eight queues so wins from the previous spin cannot carry over. beginSpin calls
    /// it before summing the new wins.
    /// </summary>
    private void clearAllSideExperienceWins()
    {
        sideExperienceWins[SideExperienceWinPosition.AFTER_LINE_DISPLAY].Clear();
        sideExperienceWins[SideExperienceWinPosition.BEFORE_LINE_DISPLAY].Clear();
        sideExperienceWins[SideExperienceWinPosition.AFTER_BIG_WIN_DISPLAY].Clear();
        sideExperienceWins[SideExperienceWinPosition.AFTER_SCATTER_DISPLAY].Clear();
        sideExperienceWins[SideExperienceWinPosition.AFTER_BONUS_DISPLAY].Clear();
        sideExperienceWins[SideExperienceWinPosition.AT_SPIN_START].Clear();
        sideExperienceWins[SideExperienceWinPosition.BEFORE_SCATTER_DISPLAY].Clear();
        sideExperienceWins[SideExperienceWinPosition.BEFORE_SPIN_END].Clear();
    }

    /// <summary>
    /// Plays the winning-line animation of each symbol on one line in turn. Each symbol waits 0.05
    /// s times its index before starting, and that wait adds to the time taken by the earlier
    /// animations; for example, symbol 3 waits 0.15 s after symbol 2 finishes.
    /// </summary>
    private IEnumerator runSymbolAnimationsOnWinningLineCoroutine(int lineIndex, bool soundShouldPlay = true)
    {
        WinningSymbolsCombination lineResult = spinResult.lineWinsList[lineIndex];
        List<Vector2> symbolPositions = lineResult.winningSymbols;

        for (int symbolIndex = 0; symbolIndex < symbolPositions.Count; ++symbolIndex)
        {
            Symbol symbol = reelSystem.getSymbol((int)symbolPositions[symbolIndex].x, (int)symbolPositions[symbolIndex].y);
            IEnumerator routine = symbol.getAnimationForEvent(MelriRia.SymbolAnimationEvents.ON_WINNING_LINE_DRAWING, symbolIndex, soundShouldPlay);

            if (routine != null)
            {
                yield return new WaitForSeconds(0.05f * symbolIndex);
                yield return StartCoroutine(routine);
            }
        }
        yield break;
    }

    /// <summary>
    /// Gathers the positions of every winning line (a cell shared by two lines appears twice) and
    /// runs their animations one after another with sound off. It adds one second at the end only
    /// if at least one symbol had an animation.
    /// </summary>
    private IEnumerator runSymbolsAnimationBeforeLinesRoutine()
    {
        bool isAnimationRunning = false;
        List<UnityEngine.Vector2> positions = new List<Vector2>();

        for (int i = 0; i < spinResult.lineWinsList.Count; i++)
        {
            WinningSymbolsCombination winningSymbols = spinResult.lineWinsList[i];
            positions.AddRange(winningSymbols.winningSymbols);
        }

        for (int i = 0; i < positions.Count; i++)
        {
            Symbol symbol = reelSystem.getSymbol((int)positions[i].x, (int)positions[i].y);
            IEnumerator routine = symbol.getAnimationForEvent(MelriRia.SymbolAnimationEvents.ON_WINNING_LINE_DRAWING, i, false);

            if (routine != null)
            {
                isAnimationRunning = true;
                yield return StartCoroutine(routine);
            }
        }

        if (isAnimationRunning)
        {
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Builds one tween flow that shrinks each winning symbol to 0.8 over 0.25 s and then returns
    /// it to full size.
    /// </summary>
    private void animateSymbolsInARow(int lineWinIndex)
    {
        GoTweenFlow sequence = new GoTweenFlow();

        WinningSymbolsCombination lineResult = spinResult.lineWinsList[lineWinIndex];
        List<Vector2> symbolPositions = lineResult.winningSymbols;

        for (int symbolIndex = 0; symbolIndex < symbolPositions.Count; ++symbolIndex)
        {
            Symbol symbol = reelSystem.getSymbol((int)symbolPositions[symbolIndex].x, (int)symbolPositions[symbolIndex].y);

            // For line calculations the symbols are staggered by 0.1 s: symbol 2 shrinks at 0.2 s
            // and grows back at 0.45 s. For ways calculations every symbol moves together, at 0.1
            // s and 0.35 s.
            if (m_machinesettings.data.calculationType != CalculationType.WAYS)
            {
                // main sequence per symbol
                GoTweenFlow winAnimationSymbol = sequence.insert(symbolIndex * 0.1f, tweenSymbolScale(symbol, 0.8f, 0.25f));

                //scale back down to normal
                winAnimationSymbol.insert(symbolIndex * 0.1f + 0.25f, tweenSymbolScale(symbol, 1f, 0.25f));
            }
            else
            {
                // main sequence per symbol
                GoTweenFlow winAnimationSymbol = sequence.insert(0.1f, tweenSymbolScale(symbol, 0.8f, 0.25f));

                //scale back down to normal
                winAnimationSymbol.insert(0.35f, tweenSymbolScale(symbol, 1f, 0.25f));
            }
        }

        sequence.play();
    }

    /// <summary>
    /// Tweens the symbol sprite's transform to an absolute scale of (scaleFactor, scaleFactor, 1)
    /// over tweenTime. The completion handler does nothing.
    /// </summary>
    private GoTween tweenSymbolScale(Symbol symbol, float scaleFactor, float tweenTime)
    {
        GoTweenConfig symbolConfig = new GoTweenConfig()
            .setEaseType(GoEaseType.ExpoIn)
            .addTweenProperty(new ScaleTweenProperty(new Vector3(scaleFactor, scaleFactor, 1), false))
            .setEaseType(GoEaseType.SineIn);

        GoTween tweenScaleOut = new GoTween(symbol.sprite.gameObject.transform, tweenTime, symbolConfig, (tween) =>
        {
            return;
        });

        return tweenScaleOut;
    }

    /// <summary>
    /// Turns a shown line into the matching win type and lets every director add its data before
    /// raising it. Scatter and plain lines use the line's own amount; bonus, jackpot and mystery
    /// box wins take their values from the current spin result instead.
    /// </summary>
    public void onLineDisplayed(WinningSymbolsCombination lineWinData)
    {
        IWin winToDisplay;

        if (lineWinData.symbolType == OddsData.SYMBOLS.SCATTER)
        {
            winToDisplay = new ScatterWin(lineWinData.winAmount);
        }
        else if (lineWinData.symbolType == OddsData.SYMBOLS.BONUS)
        {
            BonusResult bonusResult = spinResult.bonusResult;
            winToDisplay = new BonusWin(bonusResult.bonusWin, bonusResult.bonusScore, bonusResult.bonusMultiplier);
        }
        else if (lineWinData.symbolType == OddsData.SYMBOLS.JACKPOT)
        {
            winToDisplay = new JackpotWin(spinResult.jackpotWin, spinResult.jackpotType);
        }
        else if (lineWinData.symbolType == OddsData.SYMBOLS.MYSTERY_BOX)
        {
            winToDisplay = new MysteryBoxWin(spinResult.mysteryBoxWin);
        }
        else
        {
            winToDisplay = new LineWin(lineWinData.winAmount);
        }

        foreach (ISideExperienceDirector sideExperienceDirector in sideExperienceDirectors)
        {
            sideExperienceDirector.addExperienceDataToWin(spinResult, winToDisplay);
        }
        onWinCallBack(winToDisplay);
    }

    #endregion
    #region Public Methods
    /// <summary>
    /// Stops the last started win display, if there is one. Spin state and flags are left as they
    /// are.
    /// </summary>
    public void StopWinCoroutine()
    {
        if (winDisplayRoutine != null)
            StopCoroutine(winDisplayRoutine);
    }

    /// <summary>
    /// Entry point for each spin. It stops the previous win display, resets the display flags and
    /// indexes, and then starts the spin at once, or, while a line is still animating, after
    /// finishing that line and waiting 0.3 s.
    /// </summary>
    public virtual void startSpin(ISpinResult spinResult, DirectorDisplayBehaviour displayBehaviour, SPIN_SPEED_SETTINGS speed)
    {
  
        skipReelAnim = false;

        if (m_machinesettings.MACHINE_TYPE == MachineType.SLOT_MACHINE || m_machinesettings.MACHINE_TYPE == MachineType.CLIFFHANGER || m_machinesettings.MACHINE_TYPE== MachineType.CASCADE)
        {
            if (winDisplayRoutine != null)
                StopCoroutine(winDisplayRoutine);
        }
        else if(m_machinesettings.MACHINE_TYPE== MachineType.CLASSIC)
        {
            if(this.winDisplayRoutine != null)
                StopCoroutine(winDisplayRoutine);
        }

        isDisplayingLines = false;
        isDisplayingWins = false;
        // Clearing this lets EndSpin fire again for the new spin.
        spinEndFired = false;
        currentlyDisplayedLinesIndex = 0;
        currentlyDisplayedWinIndex = 0;
        this.displayBehaviour = displayBehaviour;

        if (m_lineAnimator.f_isDuringLineAnimation)
        {
            StartCoroutine(finishAnimatingLineNow(spinResult, speed));
        }
        else
        {
            beginSpin(spinResult, speed);
        }
    }

    public bool IsDisplayingWins()
    {
        return isDisplayingWins;
    }

    /// <summary>
    /// Delegates to the animator's check of whether this reel can still be stopped.
    /// </summary>
    public virtual bool IsCurrentReelMoving(int reelIndex)
    {
        return spinAnimator.CanStopReelAnimation(reelIndex);
    }

    public bool IsReelAnimationStarted()
    {
        return spinAnimator.IsAnimatingSpin();
    }

    /// <summary>
    /// Starts the reels and collects this spin's side-experience wins. The pre-spin scatter
    /// handling runs first, so the entry-point animation is decided before the new spin starts.
    /// </summary>
    protected void beginSpin(ISpinResult spinResult, SPIN_SPEED_SETTINGS speed)
    {
        handleScatterPreSpinAnimation(spinResult);

        symbolCountDictionary.Clear();
        scatterBuildupCounter = 0;
        this.speedLastSpin = speed;

        m_lineAnimator.clearLine();

        this.spinResult = spinResult;

        // Listeners receive the new result before the reels start moving.
        onSpinStart(spinResult);

        if (!hasOverrideSpeedThisSpin)
        {
            spinAnimator.animateSpin(spinResult, speed);
        }
        else
        {
            spinAnimator.animateSpin(spinResult, overrideSpeedThisSpin);
        }

        hasOverrideSpeedThisSpin = false;

        if (onStopSpinCanBePerformedEvent != null)
        {
            onStopSpinCanBePerformedEvent();
        }

        // A flying sack win is raised at spin start, before any line wins.
        if (m_machinesettings.ENABLE_FLYING_SACK)
        {
            if (spinResult.sackWinType != SackWinType.NONE)
            {
                onWinCallBack(new FlyingSackWin(spinResult.flyingSackWinAmount, spinResult.sackWinType));
            }
        }

        // Only the before-line, after-line and spin-start queues are filled here. The spin-start
        // wins are raised and cleared at once, and the two line queues wait for the win display.
        clearAllSideExperienceWins();
        SumUpSideExperiencesForWinPosition(SideExperienceWinPosition.BEFORE_LINE_DISPLAY);
        SumUpSideExperiencesForWinPosition(SideExperienceWinPosition.AFTER_LINE_DISPLAY);
        SumUpSideExperiencesForWinPosition(SideExperienceWinPosition.AT_SPIN_START);
        DisplaySideExperienceWins(spinResult, SideExperienceWinPosition.AT_SPIN_START);
    }

    /// <summary>
    /// Tracks the free spins left in a scatter run and plays the entry-point animation around it.
    /// Example: a result with 3 free spins sets the count to 3 and uses one on that spin without
    /// animating (first spin); the next two spins animate and bring the count to 0; the spin after
    /// that animates once more and marks the run as over.
    /// </summary>
    private void handleScatterPreSpinAnimation(ISpinResult spinResult)
    {
        if (spinResult.freeSpins > 0)
        {
            numOfScatterSpins += spinResult.freeSpins;
        }

        if (this.m_EntryPointsAnimations != null && numOfScatterSpins > 0 && this.m_EntryPointsAnimations.ShouldAnimateOnScatterSpin)
        {
            numOfScatterSpins--;
            isInScatterSpinAnimation = true;
            
            if (!firstspin)
            {
                this.m_EntryPointsAnimations.runScatterSpinAnimation();
            }
            firstspin = false;

        }
        else if (this.m_EntryPointsAnimations != null && numOfScatterSpins == 0)
        {
            if (this.m_EntryPointsAnimations.ShouldAnimateOnScatterSpin && isInScatterSpinAnimation)
            {
                isInScatterSpinAnimation = false;
                this.m_EntryPointsAnimations.runScatterSpinAnimation();
                firstspin = true;
            }
        }

    }

    /// <summary>
    /// Marks the spin as manually stopped, which turns off scatter buildup for this spin, then
    /// stops the reel at the given symbol.
    /// </summary>
    public virtual void StopReelMovement(int reelIndex, int currentFirstVisibleSymbolOnReel)
    {
        this.skipReelAnim = true;
        this.spinAnimator.StopReelAnimation(reelIndex, currentFirstVisibleSymbolOnReel);
    }

    /// <summary>
    /// Ends the current line animation, waits 0.3 s, then starts the spin.
    /// </summary>
    protected virtual IEnumerator finishAnimatingLineNow(ISpinResult spinResult, SPIN_SPEED_SETTINGS speed)
    {
        m_lineAnimator.finishLineAminationNow();
        yield return new WaitForSeconds(0.3f);
        beginSpin(spinResult, speed);
    }

    public void setIsAutoSpinOn(bool isAutoSpinOn)
    {
        this.isAutoSpinOn = isAutoSpinOn;
    }

    /// <summary>
    /// Applies only to the next beginSpin, which clears the flag after using it.
    /// </summary>
    public void overrideSpinSpeedThisSpin(SPIN_SPEED_SETTINGS speed)
    {
        overrideSpeedThisSpin = speed;
        hasOverrideSpeedThisSpin = true;
    }

    /// <summary>
    /// Clears any drawn line so none stays on screen while the director is disabled.
    /// </summary>
    private void OnDisable()
    {
        m_lineAnimator.clearLine();
    }

    /// <summary>
    /// Adding a key that is already held does nothing, so a single Continue with that key releases
    /// it.
    /// </summary>
    public void Pause(string pauseKey)
    {
        if (!pauseKeys.Contains(pauseKey))
        {
            pauseKeys.Add(pauseKey);
            pauseActivated = true;
        }
    }
    /// <summary>
    /// Releases one key. The pause lifts only when no keys remain; an unknown key changes nothing
    /// unless the list is already empty.
    /// </summary>
    public void Continue(string pauseKey)
    {
        if (pauseKeys.Contains(pauseKey))
        {
            bool result = pauseKeys.Remove(pauseKey);
        }

        if (pauseKeys.Count == 0)
        {
            pauseActivated = false;
        }
    }
    #endregion

    public delegate void spinEndCallback(ISpinResult spinResult, SPIN_SPEED_SETTINGS speed);

    public delegate void spinStartCallback(ISpinResult spinResult);

    public delegate void DisplaySpinResultCallBack(ISpinResult spinResult);

    public delegate void StopSpinCanBePerformed();

    public delegate void OnSpinAnimationEnd();

    public delegate void winCallBack(IWin win);


    /// <summary>
    /// Returns the IEntryPointsAnimator on the first GameObject found that carries one, in the
    /// order FindObjectsOfType returns them, or null if no such object is found. Only active
    /// objects are searched.
    /// </summary>
    private IEntryPointsAnimator findEntryPointsAnimator()
    {
        var gameObjects = FindObjectsOfType(typeof(GameObject));

        foreach (var a in gameObjects)
        {
            var objct = (GameObject)a;

            var sideanimator = (IEntryPointsAnimator)objct.GetComponent(typeof(IEntryPointsAnimator));

            if (sideanimator != null)
            {
                return sideanimator;
            }
        }

        return null;
    }

    private void Start() { }

    private void Update() { }
}
