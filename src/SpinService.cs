/*
 * Runs slot-machine spins end to end. The constructor builds the symbol generator, a regular and a
 * scatter pay table, the result calculator and every side experience the machine settings enable.
 * Each spin charges the player, draws odds, lets the side experiences change odds, reels and wins
 * in list order, then credits wins and banks free spins. Shared state ties calls together:
 * spinCounters tracks spins, free spins and spins since the last sack. lastSpinResult and
 * canCheckFollowUp hold back analytics until a pending flying sack or bonus is settled through
 * addFlyingSackToSpinResult or addBonusToSpinResult. setPlayer must run before the first spin or
 * gamble, since both use the player.
 */
using UnityEngine;
using System.Collections.Generic;

using MelriRia;

public class SpinService : ISpinService
{
    /// <summary>
    /// Hooks run in list order, so earlier entries change odds and reels first. The constructor
    /// adds configured experiences first, then a challenge or race from stage data at the end.
    /// </summary>
    public List<ISideExperience> sideExperiences = new List<ISideExperience>();
    protected ISymbolsGenerator symbolsGenerator;
    protected IOddsService oddService;
	/// <summary>
	/// Its pay table is switched on every spin: the scatter table for follow-up spins, the regular
	/// table otherwise.
	/// </summary>
	protected SpinResultsCalcualtor spinResultsCalculator;
	protected FlyingSackGenerator sackGenerator;

	/// <summary>
	/// Odds are re-polled on every counted spin whose number is a multiple of this, e.g. spins 8,
	/// 16 and 24.
	/// </summary>
	static int oddsPollInterval = 8;

    /// <summary>
    /// Multiplies bet * lines to give the score each spin adds; it starts at 1.
    /// </summary>
    int scoreFactor = 1;
    public int lineNumberScoreFactor
    {
        get
        {
            return scoreFactor;
        }
        set
        {
            scoreFactor = value;
        }
    }

	protected IPlayer player;
	protected bool processingScatter = false;
	protected long lastWin;
	/// <summary>
	/// Reels from the last generated result set; the next generation reads it for sticky wilds, and
	/// getLastResultSet returns it.
	/// </summary>
	protected ResultSet lastResult;
	/// <summary>
	/// Set by spinPrivate before reels are generated: true on follow-up spins, false on paid ones.
	/// It only matters when ENABLE_STICKY_WILDS is on.
	/// </summary>
	public bool stickWilds = false;
	protected MachineSettings machineSettings;
	protected IMachineData machineData;
	/// <summary>
	/// Sums wins across follow-up spins and later sack or bonus additions; each paid spin resets it
	/// to that spin's win.
	/// </summary>
	public long LastWinAmount {
		get {
			return lastWin;
		}
	}

	protected SpinCounters spinCounters;
	protected SpinResult lastSpinResult;

	/// <summary>
	/// True after a spin whose result has a bonus, until addBonusToSpinResult consumes it. While
	/// true, CanSpin is false and analytics are deferred.
	/// </summary>
	bool canCheckFollowUp;
	PayTable payTableRegular;
	PayTable payTableScatter;
	CurrencyType currencyType;

	/// <summary>
	/// The steps run in this order because side experiences take symbolsGenerator and
	/// spinResultsCalculator in their constructors, and register parsers on oddService. All three
	/// must exist before initSideExpereinces.
	/// </summary>
	public SpinService(MachineSettings machineSettings, IMachineData machineData)
	{
		this.machineSettings = machineSettings;
		this.machineData = machineData;
		spinCounters = new SpinCounters();
		oddService = new OddService(machineSettings);
		currencyType = machineSettings.CURRENCY_TYPE;

		// A constant-reel generator keyed by the machine tag, or one built from the full settings.
		if (machineSettings.data.useConstantReel)
		{
			symbolsGenerator = new SymbolsGeneratorConstReel(machineSettings.MACHINE_TAG);
		}
		else
		{
			symbolsGenerator = new SymbolsGenerator(machineSettings);
		}

		// The true flag builds the scatter table used on follow-up spins.
		payTableRegular = new PayTable(machineSettings, false);
		payTableScatter = new PayTable(machineSettings, true);

		spinResultsCalculator = new SpinResultsCalcualtor(payTableRegular, machineSettings.LOWEST_BONUS_DENOMINATION,
		                                                  machineSettings.BONUS_CONFIGURATION, machineSettings.GetMachineTableDimensions(),
		                                                  machineSettings.MACHINE_TABLE_TYPE, machineSettings.LIMIT_SPECIAL_SYMBOLS_TO_ONE_PER_REEL,
		                                                  machineSettings.CALCULATION_TYPE);
		sackGenerator = new FlyingSackGenerator(machineSettings.ENABLE_FLYING_SACK, machineSettings.ENABLE_DIAMOND_SACK);
		initSideExpereinces();
		handleStageData(machineSettings.data.instanceStageData.stageData);
		handleRaceSideExperience(machineSettings.data.instanceStageData.stageData);
	}

	/// <summary>
	/// Each enabled configuration flag appends one side experience, and the order of these checks
	/// fixes the hook order. Most also register their odds parser with oddService here; experiences
	/// added without a parser call skip that step.
	/// </summary>
	void initSideExpereinces()
	{
        if (machineSettings.data.sideExperiencesConfiguration.hasPuzzleSideExperience)
        {
            PuzzleSideExperience se = new PuzzleSideExperience();
            sideExperiences.Add(se);
            oddService.addSideExperienceParser(se.getSideExperinceOddsParser());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasGenieSideExperience)
        {
            GenieSideExperience se = new GenieSideExperience(spinResultsCalculator, (int)machineSettings.NUMBER_OF_LINES);
            sideExperiences.Add(se);
            oddService.addSideExperienceParser(se.getSideExperinceOddsParser());

        }
        if (machineSettings.data.sideExperiencesConfiguration.hasSymbolSideBarSideExperience)
        {
            SymbolSideBarSideExperience se = new SymbolSideBarSideExperience(machineSettings.MACHINE_TAG,
                                                                             machineSettings.data.sideExperiencesConfiguration.sideBarSymbolToCollect,
                                                                             machineSettings.data.sideExperiencesConfiguration.symbolSideBarConfiguration);
            sideExperiences.Add(se);
            oddService.addSideExperienceParser(se.getSideExperinceOddsParser());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasCoinRain)
        {
            CoinRainSideExperience se = new CoinRainSideExperience();
            sideExperiences.Add(se);
            oddService.addSideExperienceParser(se.getSideExperinceOddsParser());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasEnforceReelStateExperience)
        {
            EnforceReelStateSideExperience se = new EnforceReelStateSideExperience(machineSettings);
            sideExperiences.Add(se);
            oddService.addSideExperienceParser(se.getSideExperinceOddsParser());
        }
        if (machineSettings.data.sideExperiencesConfiguration.expandedWildsConfiguration.hasExpandedWilds)
        {
            ExpandedWildSideExperience se = new ExpandedWildSideExperience(symbolsGenerator, machineSettings.data.sideExperiencesConfiguration.expandedWildsConfiguration.isExpandedWildsOnlyDuringFreeSpins);
            sideExperiences.Add(se);
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasSymbolsRewardFreeSpinsExperience)
        {
            SymbolsRewardFreeSpinsSideExperience se = new SymbolsRewardFreeSpinsSideExperience(machineSettings);
            sideExperiences.Add(se);
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasWildMultiplierSideExperience)
        {
            WildMultiplierSideExperience se = new WildMultiplierSideExperience(machineSettings);
            sideExperiences.Add(se);
            oddService.addSideExperienceParser(se.getSideExperinceOddsParser());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasFreeSpinsConstReelChangeSideExprerience)
        {
            ConstReelsChangedDuringFreeSpinsSideExperience se = new ConstReelsChangedDuringFreeSpinsSideExperience(symbolsGenerator, machineSettings.data.sideExperiencesConfiguration.featureReels);
            sideExperiences.Add(se);
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasSelectConstReelSideExprerience)
        {
            SelectConstReelByItemSideExperience se = new SelectConstReelByItemSideExperience(spinResultsCalculator, machineSettings, symbolsGenerator);
            sideExperiences.Add(se);
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasMatchAnySideExperience)
        {
            MatchAnySideExperience se = new MatchAnySideExperience(spinResultsCalculator, machineSettings.HEIGHT_CONFIGURATION.regularSymbols, machineSettings);
            sideExperiences.Add(se);
            oddService.addSideExperienceParser(se.getSideExperinceOddsParser());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasAllWaysWildSideExperience)
        {
            AllWaysWildSideExperience se = new AllWaysWildSideExperience(machineSettings);
            sideExperiences.Add(se);
            oddService.addSideExperienceParser(se.getSideExperinceOddsParser());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasRespinSideExperience)
        {
            RespinSideExperience se = new RespinSideExperience(machineSettings, spinResultsCalculator, symbolsGenerator);
            sideExperiences.Add(se);
            oddService.addSideExperienceParser(se.getSideExperinceOddsParser());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasSymbolSwappingSideExperience)
        {
            SymbolSwappingSideExperience se = new SymbolSwappingSideExperience(spinResultsCalculator, machineSettings, symbolsGenerator);
            sideExperiences.Add(se);
            oddService.addSideExperienceParser(se.getSideExperinceOddsParser());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasStickySymbolsSideExperience)
        {
            StickySymbolsSideExperience se = new StickySymbolsSideExperience(machineSettings, spinResultsCalculator);
            sideExperiences.Add(se);
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasSymbolsToWildSideExperience)
        {
            SymbolsToWildSideExperience se = new SymbolsToWildSideExperience(machineSettings);
            sideExperiences.Add(se);
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasSymbolOddsScatterChangeSideExperience)
        {
            MelriRia.SymbolOddsScatterChangeSideExperience se = new SymbolOddsScatterChangeSideExperience(spinResultsCalculator, machineSettings);
            sideExperiences.Add(se);
            oddService.addSideExperienceParser(se.getSideExperinceOddsParser());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasFreeSpinsNumberGeneratorSideExperience)
        {
            FreeSpinNumberGeneratorSideExperience se = new FreeSpinNumberGeneratorSideExperience(spinResultsCalculator, machineSettings);
            sideExperiences.Add(se);
            oddService.addSideExperienceParser(se.getSideExperinceOddsParser());
        }
        // Added from the minimum jackpot bet alone, with no side-experience flag: any value above
        // 1 adds it.
        if (machineSettings.data.minimumBetJackpotEligibility > 1)
        {
            sideExperiences.Add(new JackpotEligibilitySideExperience(machineSettings));
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasJumpingWildsExperience)
        {
            JumpingWildsSideExperience se = new JumpingWildsSideExperience(machineSettings);
            sideExperiences.Add(se);

        }
        if (machineSettings.data.sideExperiencesConfiguration.hasWildDragonSideExperience)
        {
            WildDragonSideExperience se = new WildDragonSideExperience(machineSettings);
            sideExperiences.Add(se);
            oddService.addSideExperienceParser(se.getSideExperinceOddsParser());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasWildPathSideExperience)
        {
            WildPathSideExperience se = new WildPathSideExperience(machineSettings);
            sideExperiences.Add(se);

        }
        if (machineSettings.data.sideExperiencesConfiguration.hasOnReelsWildSideExperience)
        {
            OnReelsWildSideExperience se = new OnReelsWildSideExperience(spinResultsCalculator, machineSettings);
            sideExperiences.Add(se);
        }
        if (machineSettings.data.sideExperiencesConfiguration.additionalFreeSpinsFromSymbolConfiguration.hasAdditionalFreeSpinsFromSymbol)
        {
            AdditionalFreeSpinsFromSymbolSideExperience se = new AdditionalFreeSpinsFromSymbolSideExperience(machineSettings.data.sideExperiencesConfiguration.additionalFreeSpinsFromSymbolConfiguration.symbolsList, true);
            sideExperiences.Add(se);
            oddService.addSideExperienceParser(se.getSideExperinceOddsParser());
        }
		if (machineSettings.data.sideExperiencesConfiguration.consecutiveWinsSideExperienceConfiguration.hasConsecutiveWinsSideExperience) {
			ConsecutiveWinsSideExperience se = new ConsecutiveWinsSideExperience(spinResultsCalculator, machineSettings);
			sideExperiences.Add (se);
			oddService.addSideExperienceParser (se.getSideExperinceOddsParser());
		}
		if (machineSettings.data.sideExperiencesConfiguration.blankSymbolPaddingConfiguration.hasBlankPadding) {
			sideExperiences.Add(new 
			                    BlankSymbolsPadding(machineSettings.data.sideExperiencesConfiguration.blankSymbolPaddingConfiguration.symbolIdentifier,
			                    machineSettings.data.sideExperiencesConfiguration.blankSymbolPaddingConfiguration.firstSymbolBlankOnReelOdds));
		}
	}

	/// <summary>
	/// Swaps in a new odds service and registers on it the parser of every side experience that
	/// returns one. That includes experiences whose parser the constructor did not register.
	/// </summary>
	public void setOddsService (IOddsService oddsService) {
		oddService = oddsService;

        foreach (var sideExperience in sideExperiences)
        {
            if (sideExperience.getSideExperinceOddsParser() != null)
            {
                oddsService.addSideExperienceParser(sideExperience.getSideExperinceOddsParser());
            }
        }
    }

	/// <summary>
	/// Polls odds at once for the machine's full line count, so odds are ready before the first
	/// spin.
	/// </summary>
	public void setPlayer (IPlayer player) {
		this.player = player;
		oddService.pollOdds (player, (int)machineSettings.NUMBER_OF_LINES);
	}

	/// <summary>
	/// Null is ignored. Only challenge data adds anything: a ChallengeManager appended after the
	/// configured experiences.
	/// </summary>
	public void handleStageData(IStageData stageData)
	{
		if (stageData == null) return;
		if (stageData.getStageDataType() == eStageDataType.CHALLENGE_DATA)
		{
			sideExperiences.Add(new ChallengeManager((ChallengeConstructorData)stageData, machineSettings.MACHINE_TAG));
		}
	}

	/// <summary>
	/// Null is ignored. Only race data appends a RaceSideExperience, built with the race manager
	/// carried in the stage data.
	/// </summary>
	public void handleRaceSideExperience(IStageData stageData)
	{
		if (stageData == null) return;
		if (stageData.getStageDataType() == eStageDataType.RACE_DATA)
		{
			RaceSideExperience raceSideExperience = new 
			RaceSideExperience(machineSettings, 
			                   spinResultsCalculator,
			                   ((RaceStageData)stageData).raceManager);
			sideExperiences.Add(raceSideExperience);

		}

	}

	//for saving reel state
	public ResultSet getLastResultSet() {
		return lastResult;
	}

	/// <summary>
	/// Uses current odds for a paid spin, with no side-experience changes. It still consults the
	/// sack generator and replaces lastResult.
	/// </summary>
	public virtual ResultSet getResultSet (int columns, int rows) {
		return getResultSet(columns, rows, oddService.getCurrentOdds (spinCounters, false).Odds);
	}

	public virtual ResultSet getResultSet (int columns, int rows, List<OddsData> odds) {
				
		ResultSet res = new ResultSet(machineSettings.HEIGHT_CONFIGURATION, machineSettings.GetMachineTableDimensions());
		
		res.setActualAndVisibleSymbols (symbolsGenerator.generate (columns, rows, odds));
		// The chance of a sack draws on spins since the last sack. spinPrivate resets that count
		// to 0 when a result carries a sack.
		res.SackWin = sackGenerator.GenerateSackWin (oddService.getSackOdds (), spinCounters.NumOfSpinsBetweenFlyingSack);

		// Cells that held identifier 10 last time get identifier 10 and the WILD item name again.
		// The loops use lastResult's row and column lengths to index into res.
		if (machineSettings.ENABLE_STICKY_WILDS) {
			if (stickWilds && lastResult != null) {
				for (int i = 0; i < lastResult.actualSymbols.Length; i++) {
					for (int j = 0; j < lastResult.actualSymbols[i].Length; j++) {
						if (lastResult.actualSymbols[i][j].symbolIdentifier == 10) {
							res.actualSymbols[i][j].symbolIdentifier = 10;
							res.actualSymbols[i][j].itemIdentifier = OddsData.SYMBOLS.WILD.ToString();
						}
					}
				}
			}			
		}
		// The snapshot is taken at generation, before spinPrivate passes res to the side
		// experiences' ModifyResultSetBeforeCalculation.
		lastResult = res.Clone();
		return res;
	}

	/// <summary>
	/// Hands one initial result set to every side experience in list order.
	/// </summary>
	public void addInitialSideExperienceData(ResultSet result)
	{
		foreach (var sideExperience in sideExperiences)
		{
			sideExperience.addSideExperienceInitialData(result);
		}
	}

	public int getCurrentFreeSpins () {
		return spinCounters.CurrentFreeSpins;
	}

	/// <summary>
	/// The true flag counts the spin toward the spin counters and the odds polling.
	/// </summary>
	public ISpinResult spin (int bet, int lines) {
		ISpinResult res = spinPrivate(bet, lines, true);
		return res;
	}


	/// <summary>
	/// Payout is CONSTANT_GAMBLE_PAYOUT / odds, and the bet is deducted before the draw. For
	/// example, constant 1 and odds 0.5 give payout 2, so a winning bet of 100 credits 200, a net
	/// gain of 100.
	/// </summary>
	public IGambleResult gamble (float odds, long bet) {
		IGambleResult gambleResult = new GambleResult ();
		double payout = machineSettings.CONSTANT_GAMBLE_PAYOUT / odds; //we can receive the payout to be different each time so we are keeping it dynamic
		gambleResult.bet = bet;
		player.addBalance (-gambleResult.bet);


		// Random.value lies in [0, 1], so the win chance is about odds for odds in that range.
		float rand = UnityEngine.Random.value;

		if (rand < odds) {
			gambleResult.winAmount = (long)(payout * bet); //player wins
			player.addBalance (gambleResult.winAmount);
		}
        
        // Every side experience hears the gamble outcome, win or loss.
        foreach (var item in sideExperiences)
        {
            item.onGambleEnd(gambleResult.winAmount, bet);
        }

		AnalyticsManager.instance.ReportSpin(gambleResult.winAmount, 1, gambleResult.bet, "Double It", MelriRia.Strings.MODE_GAMBLE, "Double It");

		return gambleResult;
	}

	/// <summary>
	/// Side experiences are asked first; any one requesting a follow-up makes the spin free even
	/// with no free spins left.
	/// </summary>
	public bool hasFollowUpSpin () {
        foreach (var sideExperience in sideExperiences)
        {
            if(sideExperience.hasFollowUpSpin())
            {
                return true;
            }
        }

		if (spinCounters.CurrentFreeSpins > 0) {
			return true;
		}

		return false;
	}

	private ISpinResult spinPrivate (int bet, int lines, bool modifyOddsAccordingToSpincounter) {
		// The check only logs; the spin still goes ahead.
		if (!CanSpin ()) {
			MelriRia.LogManager.sharedManager.LogError ("Trying to spin while another too wining process is still running.");
		}

		if (currencyType == CurrencyType.PREMIUM_COINS)
        {
			// The premium bet is converted to regular coins and divided by lines, so bet becomes a
			// per-line amount in regular coins.
			bet = (int)((machineSettings.data.premiumCoinConfigurations.ConvertPremiumCoinsToRegularCoins (bet) / lines));
		}

		// realBet is what the player paid and is set to 0 on follow-up spins. totalBet always
		// keeps bet * lines, and both go to the side experiences.
		int realBet = bet * lines;
		long totalBet = (int)(bet * lines);

		bool isFreeSpinActive = false;
		if (modifyOddsAccordingToSpincounter) {
			spinCounters.NumOfSpins++;
			spinCounters.NumOfSpinsBetweenFlyingSack++;
			if (spinCounters.NumOfSpins % oddsPollInterval == 0) {
				oddService.pollOdds (player, lines);
			}
		}
		AnalyticsManager.sharedManager().setSharedParameter(MelriRia.Strings.ODDS_ID, oddService.getOddsId());

        bool followUpSpin = hasFollowUpSpin();

		// Follow-up spin: no charge, one free spin used, sticky wilds on and scatter pay table.
		if (followUpSpin) {
			realBet = 0;
			spinCounters.CurrentFreeSpins = spinCounters.CurrentFreeSpins - 1;
			isFreeSpinActive = true;
			stickWilds = true;
			spinResultsCalculator.setPayTable(payTableScatter);
		} else {
			if (currencyType == CurrencyType.COINS) {
				// Premium spins turn the negative regular-coin cost back into premium coins, so
				// addPremiumBalance deducts it. Any other currency type is charged nothing here.
				player.addBalance (-bet * lines);
			} else if (currencyType == CurrencyType.PREMIUM_COINS) {
				long premiumCoinsSpent = machineSettings.data.premiumCoinConfigurations.ConvertRegularCoinsToPremiumCoins(-bet*lines);
				player.addPremiumBalance(premiumCoinsSpent);
			}

			stickWilds = false;
			spinResultsCalculator.setPayTable(payTableRegular);
		}
		symbolsGenerator.setIsFreeSpin (isFreeSpinActive);

        MachineTableDimensions machineTableDimensions = machineSettings.GetMachineTableDimensions();

		List<OddsData> theOdds = new List<OddsData>();
		// Odds for this spin, which each side experience may then change in turn for the free or
		// paid case.
		theOdds = oddService.getCurrentOdds (spinCounters, isFreeSpinActive).DeepCloneOdds();
        foreach (var item in sideExperiences)
        {
            item.ModifyOddsData(theOdds, isFreeSpinActive); 
        }
        

        // Reels come from the modified odds. Each side experience then gets those odds and may
        // change the reels before wins are calculated.
        ResultSet rs = getResultSet (machineTableDimensions.numOfColumns, machineTableDimensions.numOfRows, theOdds);
        foreach (var item in sideExperiences)
		{
			item.SetOddsData(theOdds);
			item.ModifyResultSetBeforeCalculation (rs, spinCounters.NumOfSpins, stickWilds, followUpSpin);
		}

		IJackpot theJackpot = null;
		// A progressive jackpot tied to the player, or a fixed jackpot from machine data that
		// applies the minimum-bet eligibility.
		if (machineSettings.data.jackpotConfiguration.hasProgressiveJackpots)
		{
			theJackpot = new ProgressiveJackpot(GameConfig.data.PROGRESSIVE_JACKPOT_CONFIGURATION, player, bet);
		} else {
			theJackpot = new Jackpot (machineData.Jackpot, bet, machineSettings.data.minimumBetJackpotEligibility);
		}
		// The calculator takes the per-line bet and the line count, not the total.
		SpinResult res = spinResultsCalculator.calculate (rs, bet, lines, theJackpot, rs.SackWin);

		res.isFreeSpin = isFreeSpinActive;
		res.odds_id = oddService.getOddsId();
        // Side experiences may change the calculated line wins and special wins before rewards are
        // added.
        foreach (var item in sideExperiences)
		{
			item.ModifyWinningSymbolsCombinationWinsAfterCalculation(res.lineWinsList, res.specialWins);
		}

		foreach (var item in sideExperiences)
		{
			item.ModifyResultSetAfterCalculation(res.resultSet, realBet, stickWilds, res.winAmount, totalBet); 

			// A completing experience adds its reward to both winAmount and sideExperincesWins,
			// adds its extra free spins and may grant a scatter. Reset runs last, after the reward
			// has been read.
			if (item.canCompleteExperience()) {
				long additional = item.getReward();
				res.winAmount+=additional;
				res.sideExperincesWins += additional;
				res.freeSpins += item.GetAdditionalFreeSpins();

				if (!res.hasScatter && item.shouldRewardScatter(res.resultSet)) {
					res.hasScatter = true;
				}

				if (item.ShouldRecalculateBigWinsAfterCalculation(res.resultSet)) {
					spinResultsCalculator.AddSideExperienceWinResult (res);
				}

				item.Reset();
			}
		}

		// Free spins from the result are banked only when the spin has a scatter or a respin. A run
		// that starts here is announced to the side experiences, as spins added later are.
		if (res.hasScatter || res.hasRespin) {
			if (spinCounters.CurrentFreeSpins == 0 && res.freeSpins > 0) {
				foreach (var item in sideExperiences) {
					item.OnAddedFreeSpins(res.freeSpins);
				}
			}
			// Example: 3 spins left and a result of 5 gives 8.
			spinCounters.CurrentFreeSpins = spinCounters.CurrentFreeSpins + res.freeSpins;
		}
		if (res.sackWinType != SackWinType.NONE) {
			// Starts the spins-between-sacks count again for the next sack draw.
			spinCounters.NumOfSpinsBetweenFlyingSack = 0;
		}
		// Only the spin's own win is credited here; a sack or bonus is credited later by the add
		// methods.
		player.addBalance (res.winAmount);
		// Example: bet 5 per line, 20 lines and factor 1 give a score of 100, even on free spins.
		player.addScore(bet * lines * lineNumberScoreFactor);
        res.score = bet * lines * lineNumberScoreFactor;

        if(MelriRia.LevelComponent.shouldLevelUp(player))
        {
            res.hasLevelUp = true;
            res.levelUpAmount = MelriRia.LevelComponent.getLevelUpBonus(player.getLevel());
        }

		// Follow-up spins add to the running total, so a free-spin run reports its combined win.
		if (isFreeSpinActive) {
			lastWin = lastWin + res.winAmount;
		} else {
			lastWin = res.winAmount;
		}

        lastSpinResult = res;
		// A bonus holds CanSpin false until addBonusToSpinResult runs.
		canCheckFollowUp = res.hasBonus;
		// With a sack or bonus pending, reporting waits until the matching add method settles it
		// and CanSpin is true.
		if (CanSpin ()) {
			ReportSpinToAnalytics (lastSpinResult);
		}

		return res;
	}

	/// <summary>
	/// Passes each side experience and the result to ChallengeManager.onSpinEnded, then reports the
	/// finished spin.
	/// </summary>
	void ReportSpinToAnalytics (SpinResult res) {

        foreach (var item in sideExperiences)
        {
            // A challenge that completes only now (a big-win challenge) pays its reward then.
            ChallengeManager.onSpinEnded(item, res, player);
        }
        AnalyticsManager.sharedManager().ReportSpin (res.winAmount, res.lines, res.getReportTotalBetAmount(), res.odds_id, MelriRia.Strings.MODE_SPIN, "Spin");
	}

	/// <summary>
	/// Only valid after a spin that produced a sack. If the sack was caught, the win is added to
	/// the result, the player and lastWin, and side experiences are told. The sack type is cleared
	/// either way, which can free CanSpin.
	/// </summary>
	public ISpinResult addFlyingSackToSpinResult (bool didCatchSack, long win)
	{
		if (lastSpinResult.sackWinType == SackWinType.NONE) {
			MelriRia.LogManager.sharedManager.LogError ("Trying to add flying sack to spin result when there is no flying sack win.");
			return lastSpinResult;
		}

		if (didCatchSack) {
			lastSpinResult = (SpinResult)spinResultsCalculator.AddFlyingSackToSpinResult (win, lastSpinResult);
			player.addBalance (win);
			lastWin += win;

            foreach (var item in sideExperiences)
            {
                item.OnAddFlyingSackToSpinResult(lastSpinResult);
            }
		}
		lastSpinResult.sackWinType = SackWinType.NONE;

		if (CanSpin ()) {
			ReportSpinToAnalytics (lastSpinResult);
		}

		return lastSpinResult;
	}

	/// <summary>
	/// Consumes the pending bonus flag, credits the calculated bonus win to the player and lastWin,
	/// notifies side experiences, then reports if nothing else is pending.
	/// </summary>
	public ISpinResult addBonusToSpinResult (int bonusScore)
	{
		if (!canCheckFollowUp) {
			MelriRia.LogManager.sharedManager.LogError ("Trying to add bonus to spin result when there is no bonus win.");
			return lastSpinResult;
		}

		lastSpinResult = (SpinResult)spinResultsCalculator.AddBonusScoreToWinResult (bonusScore, lastSpinResult);
        canCheckFollowUp = false;
        player.addBalance(lastSpinResult.bonusResult.bonusWin);
        lastWin += lastSpinResult.bonusResult.bonusWin;

        foreach (var item in sideExperiences)
        {
            item.OnAddBonusToSpinResult(lastSpinResult);
        }

        if (CanSpin ()) {
			ReportSpinToAnalytics (lastSpinResult);
		}

		return lastSpinResult;
	}

	/// <summary>
	/// Values of zero or less are ignored. Unlike spinPrivate, this notifies side experiences even
	/// during a running free-spin series.
	/// </summary>
	public ISpinResult addFreeSpinsToSpinResult (int freeSpins) {
		if (freeSpins > 0) {
			spinCounters.CurrentFreeSpins = spinCounters.CurrentFreeSpins + freeSpins;

            foreach (var item in sideExperiences)
            {
                item.OnAddedFreeSpins(freeSpins);
            }
			lastSpinResult.freeSpins = lastSpinResult.freeSpins + freeSpins;
		}

		return lastSpinResult;
	}	

	/// <summary>
	/// Subtracts from both the counter and the last result without notifying side experiences.
	/// </summary>
	public ISpinResult decreaseFreeSpinsFromSpinResult(int freeSpins)
	{
		spinCounters.CurrentFreeSpins = spinCounters.CurrentFreeSpins - freeSpins;
		lastSpinResult.freeSpins = lastSpinResult.freeSpins -  freeSpins;
		return lastSpinResult;
	}

	/// <summary>
	/// True before the first spin; afterwards only when neither a sack nor a bonus is waiting.
	/// </summary>
	private bool CanSpin () {
		if (lastSpinResult != null) {
			bool isNoSackWin = lastSpinResult.sackWinType == SackWinType.NONE;
			bool isNoBonus = !canCheckFollowUp;
			
			return isNoSackWin && isNoBonus;
		}
		
		return true;
	}

	/// <summary>
	/// Counts only banked free spins; unlike hasFollowUpSpin, it ignores side-experience
	/// follow-ups.
	/// </summary>
	public bool isFollowUpSpinScatter () {
		if (getCurrentFreeSpins () > 0) {
			return true;
		}

		return false;
	}
	
	/// <summary>
	/// Always the regular table, even while follow-up spins use the scatter table.
	/// </summary>
	public IPayTable getPayTable {
		get {
			return payTableRegular;
		}
	}
}
