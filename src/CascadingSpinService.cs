/*
 * Runs a cascading slot machine for one player. Each spin either draws a fresh grid or, while the
 * previous result still collapses, refills the cleared cells of the last grid. The same call
 * deducts the bet, picks the pay table, calculates and pays the win, and keeps the free-spin
 * count. Fields such as lastSpinCascaded, lastCascadedResultSet and totalWinAmount carry state
 * from one step of a cascade sequence to the next, and hasFollowUpSpin tells the caller whether to
 * spin again. A configured list of side experiences is called before and after each calculation
 * and on gamble and free-spin hooks. A pending bonus or flying sack is settled later through
 * addBonusToSpinResult or addFlyingSackToSpinResult, and end-of-spin reporting waits until both
 * are cleared.
 */
using A;
using MelriRia;
using System;
using System.Collections.Generic;
using UnityEngine;

public class CascadingSpinService : ISpinService
{
    protected SymbolsGenerator symbolsGenerator;
    protected IOddsService oddService;
    protected SpinResultsCalcualtor spinResultsCalculator;
    protected FlyingSackGenerator sackGenerator;
    protected MachineSettings machineSettings;
    protected IMachineData machineData;
    private IPlayer player;
    protected SpinCounters spinCounters;
    /// <summary>
    /// Sum of every step's win in the current cascade sequence. It is reset on a fresh draw and
    /// written into the final step's winAmount.
    /// </summary>
    private long totalWinAmount;
    public ICascadeLogic cascadeLogic;
    /// <summary>
    /// The grid of the previous step. The next cascade step collapses it using
    /// lastCascadedResultLinesWin.
    /// </summary>
    private ResultSet lastCascadedResultSet;
    /// <summary>
    /// True while the latest result still has to collapse, so the next spin call refills the grid
    /// instead of drawing a new one and charging a bet.
    /// </summary>
    private bool lastSpinCascaded;
    private List<WinningSymbolsCombination> lastCascadedResultLinesWin;
    /// <summary>
    /// Stake of the sequence's first draw. It is zero on free spins, while lastTotalBetAmount keeps
    /// bet times lines; both are passed to side experiences after calculation.
    /// </summary>
    private int lastBet;
    private long lastTotalBetAmount;
    private CascadingSpinResult lastCascadedResult;
    /// <summary>
    /// Win reported for the latest sequence. It accumulates across consecutive free spins and also
    /// takes bonus wins and caught-sack wins.
    /// </summary>
    private long _lastWinAmount;
    /// <summary>
    /// Regular and free-spin pay tables. A fresh draw installs one of them in the calculator, and
    /// that table stays in place for the sequence's cascade steps.
    /// </summary>
    private CascadingPayTable _lastPayTable;
    private CascadingPayTable _lastFreeSpinsPayTable;
    private bool shouldRecalculateCustomResult = true;
    private ChallengeManager challengeManager;
    public List<ISideExperience> sideExperiences = new List<ISideExperience>();
    private CurrencyType currencyType;
    /// <summary>
    /// Mirrors hasBonus of the latest result. It is cleared once addBonusToSpinResult pays the
    /// bonus, and while true it holds back end-of-spin reporting.
    /// </summary>
    private bool hasWildBetweenResult;
    private bool lastSpinWasFreeSpin;
    private int _lineNumberScoreFactor;
    /// <summary>
    /// Odds are polled again on every 8th counted spin, i.e. when NumOfSpins reaches 8, 16, 24 and
    /// so on.
    /// </summary>
    private static int spinsBetweenOddsPolls = 8;

    public CascadingSpinService(MachineSettings machineSettings, IMachineData machineData)
    {
        _lastPayTable = new CascadingPayTable(machineSettings, false);
        _lastFreeSpinsPayTable = new CascadingPayTable(machineSettings, true);
        currencyType = machineSettings.data.currencyType;
        lineNumberScoreFactor = 1;
        this.machineData = machineData;
        this.machineSettings = machineSettings;
        spinCounters = new SpinCounters();
        oddService = new OddService(machineSettings);
        symbolsGenerator = new SymbolsGenerator(machineSettings);
        // The calculator starts with its own regular pay table. spin swaps in _lastPayTable or
        // _lastFreeSpinsPayTable before each fresh draw.
        spinResultsCalculator = new SpinResultsCalcualtor(new CascadingPayTable(machineSettings, false), machineSettings.LOWEST_BONUS_DENOMINATION, machineSettings.BONUS_CONFIGURATION, machineSettings.GetMachineTableDimensions(), machineSettings.MACHINE_TABLE_TYPE, machineSettings.CALCULATION_TYPE);
        sackGenerator = new FlyingSackGenerator(machineSettings.ENABLE_FLYING_SACK, machineSettings.ENABLE_DIAMOND_SACK);
        // NON_ADJACENT_PAY and MATCH_ANY share CascadingLogic, and BURSTING uses BurstingLogic.
        // spin relies on cascadeLogic for reset, collapse and shouldCollapse.
        if (machineSettings.CASCADE_TYPE == CascadeType.NON_ADJACENT_PAY || machineSettings.CASCADE_TYPE == CascadeType.MATCH_ANY)
        {
            cascadeLogic = new CascadingLogic();
        }
        else if (machineSettings.CASCADE_TYPE == CascadeType.BURSTING)
        {
            cascadeLogic = new BurstingLogic();
        }
        // This must come after oddService, symbolsGenerator and spinResultsCalculator are built,
        // because several side experiences take them in their constructors or register parsers
        // with oddService.
        initializeSideExperiences();
        handleStageData(machineSettings.data.instanceStageData.stageData);
        handleRaceSideExperience(machineSettings.data.instanceStageData.stageData);
    }

    public int lineNumberScoreFactor
    {
        get
        {
            return _lineNumberScoreFactor;
        }
        set
        {
            _lineNumberScoreFactor = value;
        }
    }

    public long LastWinAmount
    {
        get
        {
            return _lastWinAmount;
        }
    }

    /// <summary>
    /// Each enabled configuration flag appends one side experience, and most of them also register
    /// their odds parser with the current oddService. The list order here is the order in which
    /// spin and the hooks call them.
    /// </summary>
    private void initializeSideExperiences()
    {
        if (machineSettings.data.sideExperiencesConfiguration.hasPuzzleSideExperience)
        {
            PuzzleSideExperience puzzleSideExperience = new PuzzleSideExperience();
            sideExperiences.Add(puzzleSideExperience);
            oddService.addSideExperienceParser(puzzleSideExperience.getSideExperinceOddsParser());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasWildDragonSideExperience)
        {
            WildDragonSideExperience wildDragonSideExperience = new WildDragonSideExperience(machineSettings);
            sideExperiences.Add(wildDragonSideExperience);
            oddService.addSideExperienceParser(wildDragonSideExperience.getSideExperinceOddsParser());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasSymbolSideBarSideExperience)
        {
            SymbolSideBarSideExperience symbolSideBarSideExperience = new SymbolSideBarSideExperience(machineSettings.MACHINE_TAG, machineSettings.data.sideExperiencesConfiguration.sideBarSymbolToCollect, machineSettings.data.sideExperiencesConfiguration.symbolSideBarConfiguration);
            sideExperiences.Add(symbolSideBarSideExperience);
            oddService.addSideExperienceParser(symbolSideBarSideExperience.getSideExperinceOddsParser());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasCoinRain)
        {
            CoinRainSideExperience coinRainSideExperience = new CoinRainSideExperience();
            sideExperiences.Add(coinRainSideExperience);
            oddService.addSideExperienceParser(coinRainSideExperience.getSideExperinceOddsParser());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasWildMultiplierSideExperience)
        {
            WildMultiplierSideExperience item = new WildMultiplierSideExperience(machineSettings);
            sideExperiences.Add(item);
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasGenieSideExperience)
        {
            GenieSideExperience genieSideExperience = new GenieSideExperience(spinResultsCalculator, (int)machineSettings.NUMBER_OF_LINES);
            sideExperiences.Add(genieSideExperience);
            oddService.addSideExperienceParser(genieSideExperience.getSideExperinceOddsParser());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasMatchAnySideExperience)
        {
            MatchAnySideExperience matchAnySideExperience = new MatchAnySideExperience(spinResultsCalculator, machineSettings.HEIGHT_CONFIGURATION.regularSymbols, machineSettings);
            sideExperiences.Add(matchAnySideExperience);
            oddService.addSideExperienceParser(matchAnySideExperience.getSideExperinceOddsParser());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasRespinSideExperience)
        {
            RespinSideExperience respinSideExperience = new RespinSideExperience(machineSettings, spinResultsCalculator, symbolsGenerator);
            sideExperiences.Add(respinSideExperience);
            oddService.addSideExperienceParser(respinSideExperience.getSideExperinceOddsParser());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasStickySymbolsSideExperience)
        {
            StickySymbolsSideExperience stickySymbolsSideExperience = new StickySymbolsSideExperience(machineSettings, spinResultsCalculator);
            sideExperiences.Add(stickySymbolsSideExperience);
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasSymbolSwappingSideExperience)
        {
            SymbolSwappingSideExperience symbolSwappingSideExperience = new SymbolSwappingSideExperience(spinResultsCalculator, machineSettings, symbolsGenerator);
            sideExperiences.Add(symbolSwappingSideExperience);
            oddService.addSideExperienceParser(symbolSwappingSideExperience.getSideExperinceOddsParser());
        }
        // Jackpot eligibility is only tracked when the configured minimum bet for eligibility is
        // above 1.
        if (1 < machineSettings.data.minimumBetJackpotEligibility)
        {
            sideExperiences.Add(new JackpotEligibilitySideExperience(machineSettings));
        }
        if (machineSettings.data.sideExperiencesConfiguration.consecutiveWinsSideExperienceConfiguration.hasConsecutiveWinsSideExperience)
        {
            ConsecutiveWinsSideExperience consecutiveWinsSideExperience = new ConsecutiveWinsSideExperience(spinResultsCalculator, machineSettings);
            sideExperiences.Add(consecutiveWinsSideExperience);
        }
    }

    /// <summary>
    /// Adds a race side experience only for race stage data. Each call with such data appends
    /// another instance, so the constructor's single call gives one.
    /// </summary>
    public void handleRaceSideExperience(IStageData stageData)
    {
        if (stageData != null && stageData.getStageDataType() == eStageDataType.RACE_DATA)
        {
            RaceSideExperience item = new RaceSideExperience(machineSettings, spinResultsCalculator, ((RaceStageData)stageData).raceManager);
            sideExperiences.Add(item);
        }
    }

    /// <summary>
    /// Replaces the odds service used by later polls and draws. Parsers registered during
    /// construction went to the service created in the constructor and are not passed on here.
    /// </summary>
    public void setOddsService(IOddsService oddsService)
    {
        oddService = oddsService;
    }

    /// <summary>
    /// Odds are polled right away for the full line count, so the first spin already has odds for
    /// this player.
    /// </summary>
    public void setPlayer(IPlayer player)
    {
        this.player = player;
        oddService.pollOdds(player, (int)machineSettings.NUMBER_OF_LINES);
    }

    /// <summary>
    /// Challenge stage data becomes a ChallengeManager in the side-experience list, so it receives
    /// the same hooks as every other experience.
    /// </summary>
    public void handleStageData(IStageData stageData)
    {
        if (stageData != null && stageData.getStageDataType() == eStageDataType.CHALLENGE_DATA)
        {
            sideExperiences.Add(new ChallengeManager((ChallengeConstructorData)stageData, machineSettings.MACHINE_TAG));
        }
    }

    /// <summary>
    /// Draws a complete new grid from the current odds and attaches a possible flying-sack win,
    /// which depends on how many spins have passed since the last sack. It is virtual so subclasses
    /// can change how a fresh grid is produced.
    /// </summary>
    public virtual ResultSet getResultSet(int columns, int rows)
    {
        List<OddsData> odds = oddService.getCurrentOdds(spinCounters, false).Odds;
        ResultSet resultSet = new ResultSet(machineSettings.HEIGHT_CONFIGURATION, machineSettings.GetMachineTableDimensions());
        resultSet.setActualAndVisibleSymbols(symbolsGenerator.generate(columns, rows, odds));
        resultSet.SackWin = sackGenerator.GenerateSackWin(oddService.getSackOdds(), spinCounters.NumOfSpinsBetweenFlyingSack);
        return resultSet;
    }

    /// <summary>
    /// The public entry point always counts the spin, so spin and flying-sack counters advance and
    /// odds polling stays on schedule.
    /// </summary>
    public ISpinResult spin(int bet, int lines)
    {
        ISpinResult result = spin(bet, lines, true);
        return result;
    }

    /// <summary>
    /// Double-or-nothing style gamble. The bet is deducted first, and a roll below odds pays bet
    /// times CONSTANT_GAMBLE_PAYOUT / odds. For example, with a payout constant of 0.95 and odds
    /// 0.5 the factor is 1.9, so a bet of 100 returns 190.
    /// </summary>
    public IGambleResult gamble(float odds, long bet)
    {
        IGambleResult gambleResult = new GambleResult();
        double payoutFactor = machineSettings.CONSTANT_GAMBLE_PAYOUT / odds;
        gambleResult.bet = bet;
        player.addBalance(-gambleResult.bet);
        float roll = UnityEngine.Random.value;
        if (roll < odds)
        {
            gambleResult.winAmount = (long)(payoutFactor * (double)bet);
            player.addBalance(gambleResult.winAmount);
        }
        foreach (ISideExperience sideExperience in sideExperiences)
        {
            sideExperience.onGambleEnd(gambleResult.winAmount, bet);
        }
        AnalyticsManager.instance.ReportSpin(gambleResult.winAmount, 1, gambleResult.bet, j.afs(50777), j.afs(62246), j.afs(50777));
        return gambleResult;
    }

    /// <summary>
    /// The caller must spin again while free spins remain or the last result cascaded.
    /// </summary>
    public bool hasFollowUpSpin()
    {
        return 0 < spinCounters.CurrentFreeSpins || lastSpinCascaded;
    }

    /// <summary>
    /// A pending cascade takes precedence, so this is true only when free spins remain and no
    /// collapse is pending.
    /// </summary>
    public bool isFollowUpSpinScatter()
    {
        if (lastSpinCascaded)
        {
            return false;
        }
        if (0 < spinCounters.CurrentFreeSpins)
        {
            return true;
        }
        return false;
    }

    public int getCurrentFreeSpins()
    {
        return spinCounters.CurrentFreeSpins;
    }

    /// <summary>
    /// One step of a sequence. A fresh draw charges the bet and generates a grid; a cascade step
    /// refills the collapsed grid at no cost. Both then calculate, run side experiences, pay the
    /// step's win and set the follow-up flags.
    /// </summary>
    private CascadingSpinResult spin(int bet, int lines, bool updateBalance)
    {
        // Starting a spin while the previous result still has an unresolved sack or bonus is
        // logged as an error, but the spin proceeds.
        if (!getShouldRecalculateCustomResult())
        {
            LogManager.sharedManager.LogError(j.afs(62259));
        }
        // In premium currency the bet is turned into a regular-coin amount per line, so all later
        // math uses regular coins.
        if (currencyType == CurrencyType.PREMIUM_COINS)
        {
            bet = (int)(machineSettings.data.premiumCoinConfigurations.ConvertPremiumCoinsToRegularCoins(bet) / lines);
        }
        List<ResultSymbolData> list = new List<ResultSymbolData>();
        bool isFirstDraw;
        CascadingSpinResult cascadingSpinResult;
        ResultSet resultSet;
        // A fresh draw starts a new sequence: the accumulated win and the cascade logic state are
        // reset.
        if (!lastSpinCascaded)
        {
            isFirstDraw = true;
            totalWinAmount = 0L;
            cascadeLogic.reset();
            // Counters only move for counted spins, so odds polling and sack spacing track real
            // spins.
            if (updateBalance)
            {
                spinCounters.NumOfSpins++;
                spinCounters.NumOfSpinsBetweenFlyingSack++;
                if (spinCounters.NumOfSpins % spinsBetweenOddsPolls == 0)
                {
                    oddService.pollOdds(player, lines);
                }
            }
            AnalyticsManager.sharedManager().setSharedParameter(j.afs(62348), oddService.getOddsId());
            // Both stakes start as bet times lines, e.g. bet 10 on 20 lines gives 200; a free spin
            // then zeroes only lastBet.
            lastBet = bet * lines;
            lastTotalBetAmount = bet * lines;
            // A free spin costs nothing, uses up one pending free spin and switches to the
            // free-spin pay table.
            if (0 < spinCounters.CurrentFreeSpins)
            {
                lastBet = 0;
                spinCounters.CurrentFreeSpins--;
                lastSpinWasFreeSpin = true;
                spinResultsCalculator.setPayTable(_lastFreeSpinsPayTable);
            }
            else
            {
                lastSpinWasFreeSpin = false;
                if (currencyType == CurrencyType.COINS)
                {
                    player.addBalance(-bet * lines);
                }
                else if (currencyType == CurrencyType.PREMIUM_COINS)
                {
                    // The negative regular-coin stake is converted back to premium coins before
                    // being debited.
                    long amountToAdd = machineSettings.data.premiumCoinConfigurations.ConvertRegularCoinsToPremiumCoins(-bet * lines);
                    player.addPremiumBalance(amountToAdd);
                }
                spinResultsCalculator.setPayTable(_lastPayTable);
            }
            MachineTableDimensions machineTableDimensions = machineSettings.GetMachineTableDimensions();
            resultSet = getResultSet(machineTableDimensions.numOfColumns, machineTableDimensions.numOfRows);
            // Side experiences may change the grid before it is evaluated; they get the spin count
            // and the free-spin flag.
            foreach (ISideExperience sideExperience in sideExperiences)
            {
                sideExperience.ModifyResultSetBeforeCalculation(resultSet, spinCounters.NumOfSpins, false, lastSpinWasFreeSpin);
            }
        }
        else
        {
            isFirstDraw = false;
            // Cascade step: the winning symbols of the previous step are removed from its grid and
            // the survivors collapse.
            ResultSymbolData[][] actualResultArea = cascadeLogic.collapseResultSet(lastCascadedResultSet.actualSymbols, lastCascadedResultLinesWin);
            List<OddsData> odds = oddService.getCurrentOdds(null, false).Odds;
            // When configured, cascade refills use odds from getCascadingOdds, which zero the
            // scatter, bonus and jackpot symbols.
            if (machineSettings.data.disabelSpecialSymbolsOnCascade)
            {
                odds = getCascadingOdds(odds);
            }
            // The generator fills the collapsed grid. cascadedSymbols holds only the newly dropped
            // symbols, which side experiences receive later.
            CascadeGenerateResultContainer cascadeGenerateResultContainer = symbolsGenerator.generate(actualResultArea, odds);
            list = cascadeGenerateResultContainer.cascadedSymbols;
            resultSet = new ResultSet(machineSettings.HEIGHT_CONFIGURATION, machineSettings.GetMachineTableDimensions());
            resultSet.setResultSymbols(cascadeGenerateResultContainer.resultSymbols);
            resultSet.CleanSideExperienceResultData();
        }
        // Cascade logic adds its own data to the grid before evaluation, for both fresh and
        // cascade grids.
        cascadeLogic.addDataToResultSet(resultSet);
        // Progressive jackpots use the global progressive configuration; otherwise the machine's
        // own jackpot is checked against its minimum bet.
        IJackpot jackpot = null;
        if (machineSettings.data.jackpotConfiguration.hasProgressiveJackpots)
        {
            jackpot = new ProgressiveJackpot(GameConfig.data.PROGRESSIVE_JACKPOT_CONFIGURATION, player, bet);
        }
        else
        {
            jackpot = new Jackpot(machineData.Jackpot, bet, machineSettings.MINIMUM_BET_JACKPOT_ELIGIBILITY);
        }
        // The first calculation passes no sack win so that shouldCollapse can decide from the line
        // result alone.
        ISpinResult spinResult = spinResultsCalculator.calculate(resultSet, bet, lines, jackpot, (FlyingSackGenerator.SackWin)null, false);
        cascadingSpinResult = new CascadingSpinResult(spinResult);
        cascadingSpinResult.bet = bet;
        cascadingSpinResult.lines = lines;
        cascadingSpinResult.isFreeSpin = lastSpinWasFreeSpin;
        cascadingSpinResult.odds_id = oddService.getOddsId();
        lastCascadedResult = cascadingSpinResult;
        hasWildBetweenResult = cascadingSpinResult.hasBonus;
        // A collapsing step is never a big win on its own; the sequence total is rated at its end.
        if (cascadeLogic.shouldCollapse(cascadingSpinResult))
        {
            lastSpinCascaded = true;
            cascadingSpinResult.hasCascade = true;
            cascadingSpinResult.bigWinType = BIG_WIN_TYPE.NONE;
        }
        else
        {
            lastSpinCascaded = false;
            // Only the final step of a sequence is recalculated with the grid's sack win, so a
            // sack is awarded once per sequence.
            spinResult = spinResultsCalculator.calculate(resultSet, bet, lines, jackpot, resultSet.SackWin);
            cascadingSpinResult = new CascadingSpinResult(spinResult);
            cascadingSpinResult.lines = lines;
            cascadingSpinResult.bet = bet;
            cascadingSpinResult.isFreeSpin = lastSpinWasFreeSpin;
            cascadingSpinResult.odds_id = oddService.getOddsId();
            lastCascadedResult = cascadingSpinResult;
            hasWildBetweenResult = lastCascadedResult.hasBonus;
        }
        foreach (ISideExperience sideExperience in sideExperiences)
        {
            // isFirstDraw is true only for the first draw of a sequence: side experiences then see the
            // full calculated result; on cascade steps they only see the newly dropped symbols.
            if (isFirstDraw)
            {
                sideExperience.ModifyResultSetAfterCalculation(cascadingSpinResult.resultSet, lastBet, false, cascadingSpinResult.winAmount, lastTotalBetAmount);
                if (sideExperience.canCompleteExperience())
                {
                    AddSideExperienceWinResult(sideExperience, ref cascadingSpinResult);
                }
            }
            else
            {
                sideExperience.ModifyResultSetAfterCascade(cascadingSpinResult.resultSet, list);
                if (sideExperience.canCompleteExperience())
                {
                    AddSideExperienceWinResult(sideExperience, ref cascadingSpinResult);
                }
            }
        }
        // Each step's win is paid right away and also added to the sequence total.
        totalWinAmount += cascadingSpinResult.winAmount;
        player.addBalance(cascadingSpinResult.winAmount);
        // The final step reports the whole sequence. For example, steps winning 50 and then 30 end
        // with winAmount 80.
        if (!lastSpinCascaded)
        {
            cascadingSpinResult.winAmount = totalWinAmount;
            // Free-spin sequences add to _lastWinAmount, so a run of free spins shows their
            // combined win; a paid spin starts it fresh.
            if (lastSpinWasFreeSpin)
            {
                _lastWinAmount += cascadingSpinResult.winAmount;
            }
            else
            {
                _lastWinAmount = cascadingSpinResult.winAmount;
            }
            // The big-win tier is based on the sequence total, not the last step.
            calculateBigWin(bet, lines, cascadingSpinResult);
            // Reporting is deferred while a sack or bonus is pending; the settle methods call
            // OnSpinEnded once both are cleared.
            if (getShouldRecalculateCustomResult())
            {
                OnSpinEnded(lastCascadedResult);
            }
            // Score and the level-up check use bet times lines even on free spins.
            player.addScore(bet * lines);
            cascadingSpinResult.score = bet * lines;
            if (LevelComponent.shouldLevelUp(player))
            {
                cascadingSpinResult.hasLevelUp = true;
                cascadingSpinResult.levelUpAmount = LevelComponent.getLevelUpBonus(player.getLevel());
            }
            oddService.IncrementSpin();
        }
        // These winning lines and, below, the grid are what the next cascade step collapses.
        lastCascadedResultLinesWin = cascadingSpinResult.lineWinsList;
        // Scatter free spins are granted on any step, including cascade steps.
        if (cascadingSpinResult.hasScatter)
        {
            spinCounters.CurrentFreeSpins += cascadingSpinResult.freeSpins;
        }
        // A sack win restarts the count of spins since the last sack, which feeds the next sack
        // draw.
        if (cascadingSpinResult.sackWinType != SackWinType.NONE)
        {
            spinCounters.NumOfSpinsBetweenFlyingSack = 0;
        }
        if (!hasFollowUpSpin())
        {
            cascadingSpinResult.isLastInSequence = true;
        }
        else
        {
            cascadingSpinResult.isLastInSequence = false;
        }
        lastCascadedResultSet = cascadingSpinResult.resultSet;
        return cascadingSpinResult;
    }

    /// <summary>
    /// Adds a completed side experience's reward to the step win and to sideExperincesWins, lets
    /// the calculator rerate big wins when the experience asks, then resets the experience for its
    /// next round.
    /// </summary>
    private void AddSideExperienceWinResult(ISideExperience sideExperience, ref CascadingSpinResult cascadingSpinResult)
    {
        long reward = sideExperience.getReward();
        cascadingSpinResult.winAmount += reward;
        cascadingSpinResult.sideExperincesWins += reward;
        if (sideExperience.ShouldRecalculateBigWinsAfterCalculation(cascadingSpinResult.resultSet))
        {
            spinResultsCalculator.AddSideExperienceWinResult(cascadingSpinResult);
        }
        sideExperience.Reset();
    }

    /// <summary>
    /// Rates the win against bet times lines: 24x or more is ULTRA, 16x MEGA, 8x BIG. For example,
    /// a 3500 win on 200 total bet is 17.5x, which gives MEGA. Below 8x the type set by the
    /// calculator is kept.
    /// </summary>
    private void calculateBigWin(int bet, int lines, CascadingSpinResult result)
    {
        float totalBet = bet * lines;
        float winFactor = ((float)result.winAmount / totalBet);
        if (24f <= winFactor)
        {
            result.bigWinType = BIG_WIN_TYPE.ULTRA_WIN;
        }
        else if (16f <= winFactor)
        {
            result.bigWinType = BIG_WIN_TYPE.MEGA_WIN;
        }
        else if (8f <= (float)result.winAmount / totalBet)
        {
            result.bigWinType = BIG_WIN_TYPE.BIG_WIN;
        }
    }

    /// <summary>
    /// Lets each side experience add its starting data to an initial grid.
    /// </summary>
    public void addInitialSideExperienceData(ResultSet results)
    {
        foreach (ISideExperience sideExperience in sideExperiences)
        {
            sideExperience.addSideExperienceInitialData(results);
        }
    }

    /// <summary>
    /// Reached at most once per finished sequence, because each caller first checks that no sack or
    /// bonus is still pending.
    /// </summary>
    private void OnSpinEnded(CascadingSpinResult result)
    {
        foreach (ISideExperience sideExperience in sideExperiences)
        {
            // A challenge that completes only now (a big-win challenge) pays its reward then.
            ChallengeManager.onSpinEnded(sideExperience, result, player);
        }
        AnalyticsManager.instance.ReportSpin(result.winAmount, result.lines, result.getReportTotalBetAmount(), result.odds_id, j.afs(62363), j.afs(50777));
    }

    /// <summary>
    /// True when no result exists yet, or when the latest result has neither a sack win nor a
    /// pending bonus.
    /// </summary>
    private bool getShouldRecalculateCustomResult()
    {
        if (lastCascadedResult != null)
        {
            return lastCascadedResult.sackWinType == SackWinType.NONE && !hasWildBetweenResult;
        }
        return true;
    }

    /// <summary>
    /// Builds a new OddsData from each entry and edits that new object. Scatter, bonus and jackpot
    /// are set to 0, and their weight moves to NORMAL_8, NORMAL_7 and NORMAL_6 as the sum of two
    /// looked-up symbol probabilities each.
    /// </summary>
    private List<OddsData> getCascadingOdds(List<OddsData> normalOdds)
    {
        List<OddsData> list = new List<OddsData>();
        for (int i = 0; i < normalOdds.Count; i++)
        {
            OddsData oddsData = normalOdds[i];
            OddsData oddsData2 = new OddsData(oddsData);
            list.Add(oddsData2);
            int probability = oddsData2.getOddForSymbol(j.afs(60605)).probability;
            int probability2 = oddsData2.getOddForSymbol(j.afs(52978)).probability;
            oddsData2.setOddForSymbol(OddsData.SYMBOLS.SCATTER, 0);
            oddsData2.setOddForSymbol(OddsData.SYMBOLS.NORMAL_8, probability + probability2);
            int probability3 = oddsData2.getOddForSymbol(j.afs(60588)).probability;
            int probability4 = oddsData2.getOddForSymbol(j.afs(57229)).probability;
            oddsData2.setOddForSymbol(OddsData.SYMBOLS.BONUS, 0);
            oddsData2.setOddForSymbol(OddsData.SYMBOLS.NORMAL_7, probability3 + probability4);
            int probability5 = oddsData2.getOddForSymbol(j.afs(60571)).probability;
            int probability6 = oddsData2.getOddForSymbol(j.afs(57105)).probability;
            oddsData2.setOddForSymbol(OddsData.SYMBOLS.JACKPOT, 0);
            oddsData2.setOddForSymbol(OddsData.SYMBOLS.NORMAL_6, probability5 + probability6);
        }
        return list;
    }

    /// <summary>
    /// Pays a pending bonus into the latest result. Without one it logs an error and returns the
    /// result unchanged. After paying, it reports the spin end if no sack is still pending.
    /// </summary>
    public ISpinResult addBonusToSpinResult(int bonusScore)
    {
        if (!hasWildBetweenResult)
        {
            LogManager.sharedManager.LogError(j.afs(62372));
            return lastCascadedResult;
        }
        lastCascadedResult = (CascadingSpinResult)spinResultsCalculator.AddBonusScoreToWinResult(bonusScore, lastCascadedResult);
        hasWildBetweenResult = false;
        player.addBalance(lastCascadedResult.bonusResult.bonusWin);
        _lastWinAmount += lastCascadedResult.bonusResult.bonusWin;
        if (getShouldRecalculateCustomResult())
        {
            OnSpinEnded(lastCascadedResult);
        }
        return lastCascadedResult;
    }

    /// <summary>
    /// Settles a pending flying sack. The win is added only if it was caught, but the sack is
    /// cleared either way, so it cannot be settled twice. A result with both a sack and a bonus
    /// reports only after the second of them is settled.
    /// </summary>
    public ISpinResult addFlyingSackToSpinResult(bool didCatchSack, long win)
    {
        if (lastCascadedResult.sackWinType == SackWinType.NONE)
        {
            LogManager.sharedManager.LogError(j.afs(62499));
            return lastCascadedResult;
        }
        if (didCatchSack)
        {
            lastCascadedResult = (CascadingSpinResult)spinResultsCalculator.AddFlyingSackToSpinResult(win, lastCascadedResult);
            player.addBalance(win);
            _lastWinAmount += win;
        }
        lastCascadedResult.sackWinType = SackWinType.NONE;
        if (getShouldRecalculateCustomResult())
        {
            OnSpinEnded(lastCascadedResult);
        }
        return lastCascadedResult;
    }

    /// <summary>
    /// Adds granted free spins to both the counter and the latest result, and notifies side
    /// experiences. Zero or negative amounts are ignored.
    /// </summary>
    public ISpinResult addFreeSpinsToSpinResult(int freeSpins)
    {
        if (freeSpins > 0)
        {
            spinCounters.CurrentFreeSpins += freeSpins;
            foreach (ISideExperience sideExperience in sideExperiences)
            {
                sideExperience.OnAddedFreeSpins(freeSpins);
            }
            lastCascadedResult.freeSpins += freeSpins;
        }
        return lastCascadedResult;
    }

    /// <summary>
    /// Subtracts the same amount from the pending counter and the latest result's free spins, with
    /// no clamping.
    /// </summary>
    public ISpinResult decreaseFreeSpinsFromSpinResult(int freeSpins)
    {
        spinCounters.CurrentFreeSpins -= freeSpins;
        lastCascadedResult.freeSpins -= freeSpins;
        return lastCascadedResult;
    }

    /// <summary>
    /// Always returns the regular pay table, even while free spins use the free-spin table.
    /// </summary>
    public IPayTable getPayTable
    {
        get
        {
            return _lastPayTable;
        }
    }
}
