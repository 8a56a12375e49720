/*
 * Keeps chosen symbols fixed on the reels across a run of spins by rewriting each result set
 * before it is evaluated. Before calculation, it evaluates a copy overlaid with the remembered
 * symbols to see whether a scatter adds spins. It also evaluates the real result for a respin and
 * updates the spin counter and the end flag. It then records newly landed sticky symbols and
 * overlays the remembered ones onto the real result. After calculation, it records again, sets a
 * respin line win when the respin conversion ran, and resets all state once the end flag is set.
 * The shared fields assume the before-call runs first on each spin.
 */
using System.Collections.Generic;
using System;
using MelriRia;

namespace MelriRia
{
	public class StickySymbolsSideExperience : ISideExperience
	{
		/// <summary>
		/// These fixed values are the bet, line and jackpot arguments for the two evaluations in
		/// ModifyResultSetBeforeCalculation. Only their scatter, free-spin and respin flags are
		/// used.
		/// </summary>
		private const int BET_PER_LINE = 25;
		private const int lineCount = 1;
	    private const int sackWin = 1;
	    /// <summary>
	    /// Marks a cell of savedSymbols that holds no sticky symbol. Every cell holds either this
	    /// or a remembered item identifier.
	    /// </summary>
	    private const string EMPTY_SYMBOL = "empty";
	    /// <summary>
	    /// Spins left in the sticky run. Each scatter on the overlaid copy adds its free spins, and
	    /// each later spin subtracts one.
	    /// </summary>
	    private int currentLeftSpins;
	    private bool hasBecameSticky;
		private bool hasSwitchedToRespinning;
		private bool shouldRespin;
		private bool isRespinningTriggered;
		private StickySymbolsSideExperienceOdds odds;
		private SpinResultsCalcualtor calculator;
		private List<string> stickySymbols;
		private ResultSymbolData[][] symbolsArray;
		/// <summary>
		/// Despite its name, this is the end flag. When set, the current spin is the last of the
		/// run, and the after-calculation call resets everything.
		/// </summary>
		private bool shouldTurnOnExperience;
		private bool setupRespinSideExperience = true;
		/// <summary>
		/// Remembered item identifiers indexed as [column][row]. It is allocated on the first spin
		/// after a reset and filled with EMPTY_SYMBOL.
		/// </summary>
		private string[][] savedSymbols;
		private SpinResult spinResult;
		private MachineSettings machineSettings;
		private int stickySymbolsBet;
	    private bool shouldModifyWinAmount;

	    public StickySymbolsSideExperience(MachineSettings machineSettings, SpinResultsCalcualtor resultCalculator)
		{
			stickySymbols = machineSettings.data.sideExperiencesConfiguration.stickySymbolsToStick;
	        shouldModifyWinAmount = machineSettings.data.sideExperiencesConfiguration.runStickyOnScatters;
	        calculator = resultCalculator;
			this.machineSettings = machineSettings;
	    }

		public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
		{
			return false;
		}

		public bool shouldRewardScatter(ResultSet resultSet)
		{
			return false;
		}

		public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
		{
			
		}

		public int GetAdditionalFreeSpins()
		{
			return 0;
		}

		public void onGambleEnd(long gambleWin, long gambleBet)
		{
			
		}

	    public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpin = false)
	    {
	       
	    }

	    public void SetOddsData(List<OddsData> oddsData) { }

		public void addSideExperienceInitialData(ResultSet resultSet)
		{
			
		}

		public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
		{
	    
		}

		public long getReward ()
		{
			return 0;
		}

		public void Reset ()
		{
			
		}

		public bool canCompleteExperience ()
		{
			return true;
		}

	    public bool canCompleteExperienceInCascade()
	    {
	        return true;
	    }

		public ISideExperienceOdds getSideExperinceOddsParser ()
		{
			return odds;
		}

	    public void OnAddedFreeSpins(int freeSpins)
	    {

	    }

	    public void OnAddFlyingSackToSpinResult(ISpinResult spinResult)
	    {
	        
	    }

	    public void OnAddBonusToSpinResult(ISpinResult spinResult)
	    {
	        
	    }

		public void onSpinEnded(ISpinResult spinResult)
		{
		}

	    public bool hasFollowUpSpin()
	    {
	        return false;
	    }

		public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins)
		{
			// Allocation waits for the first result set after a reset, because the grid size comes
			// from it. The column count is its length and the row count comes from its first
			// column.
			if (setupRespinSideExperience)
			{
				savedSymbols = new string[resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions().Length][];
				for (int i = 0; i < resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions().Length; i++)
				{
					savedSymbols[i] = new string[resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions()[0].Length];
				}
	            clearSavedSymbols(resultSet);
				setupRespinSideExperience = false;
			}
			// The copy lets the scatter check see the remembered symbols without touching the real
			// result before the decision to stick is made.
			ResultSet resultSetCopy = resultSet.Clone();
			ModifyResultCopy(resultSetCopy);
			spinResult = calculator.calculate(resultSetCopy, sackWin, BET_PER_LINE, new Jackpot(sackWin, lineCount, sackWin), resultSet.SackWin);
			SpinResult actualSpinResult = calculator.calculate(resultSet, sackWin, BET_PER_LINE, new Jackpot(sackWin, lineCount, sackWin), resultSet.SackWin);
			// The count only falls after the spin that started the run. For example, a first
			// scatter awarding 3 spins sets the counter to 3, and the next three spins bring it to
			// 2, 1 and 0. The last of these sets the end flag.
			if (hasBecameSticky)
			{
				currentLeftSpins--;
				if (currentLeftSpins == 0)
				{
					shouldTurnOnExperience = true;
				}
			}
			// Once respins have begun, the first spin without a respin ends the run.
			if (hasSwitchedToRespinning)
			{
				if (!actualSpinResult.hasRespin)
				{
					shouldTurnOnExperience = true;
				}
			}
			if (spinResult.hasScatter && shouldModifyWinAmount)
			{
				currentLeftSpins += spinResult.freeSpins;
				if (currentLeftSpins > 0 && !(hasSwitchedToRespinning && !actualSpinResult.hasRespin))
				{
					// Spins were added on what would have been the last sticky spin, so the run
					// continues.
					shouldTurnOnExperience = false;
				}
				hasBecameSticky = true;
			}
			if (actualSpinResult.hasRespin)
			{
				hasSwitchedToRespinning = true;	
			}
	        // shouldRespin is never cleared here except by the scatter rule below. It stays set
	        // until turnOffExperience, so the final counted spin still applies the overlay.
	        if (currentLeftSpins > 0 || actualSpinResult.hasRespin)
	        {
	            if (!shouldRespin)
	            {
	                shouldRespin = true;
	            }
	        }

	        // With this setting off, a scatter on the real result keeps symbols from sticking on
	        // that spin. A later spin with spins left sets shouldRespin again.
	        if (!machineSettings.STICKY_ON_FIRST_SCATTER_SPIN)
	        {
	            if (actualSpinResult.hasScatter)
	            {
	                shouldRespin = false;
	            }
	        }
			if (shouldRespin)
			{
				// Recording must come before the overlay. saveStickyState reads the landed
				// identifiers, which ModifyResultCopy then overwrites with remembered ones.
				saveStickyState(resultSet);
				ModifyResultCopy(resultSet);
				// The respin conversion happens only on the ending spin of a run that switched to
				// respinning, and only on machines with the respin side experience.
				if (shouldTurnOnExperience && machineSettings.data.sideExperiencesConfiguration.hasRespinSideExperience && hasSwitchedToRespinning)
				{
					addSymbolsForRespinSideExperience(resultSet);
				}
			}
		}

		private void saveStickyState(ResultSet resultSetCopy)
		{
			// The column loop uses symbolsArray.Length and the row loop uses the length of its
			// first column. Identifiers are read from actualSymbols, and the data is attached to
			// the symbolsArray entry.
			symbolsArray = resultSetCopy.actualSymbolsArray.getResultSymbolsWithinDimensions();
			for (int i = 0; i < symbolsArray.Length; i++)
			{
				for (int y = 0; y < symbolsArray[0].Length; y++)
				{
					bool symbolShouldStick = stickySymbols.Contains(resultSetCopy.actualSymbols[i][y].itemIdentifier);
					// A cell already remembered is never replaced, so the first sticky symbol to
					// land in a cell keeps it for the whole run.
					bool symbolCanBecomeSticky = symbolShouldStick && savedSymbols[i][y].Equals(EMPTY_SYMBOL);
					ResultSymbolData symbolData = symbolsArray[i][y];
					if (symbolCanBecomeSticky)
					{
						if (!checkIfHasSideExperience(symbolData))
						{
							savedSymbols[i][y] = symbolData.itemIdentifier;
							// A newly stuck symbol has no original id (0) and no sprite swap. It
							// carries the current end flag so the animation knows whether the run
							// is ending.
							symbolData.AddSideExperienceData(new StickySymbolsSideExperienceSymbolData(true, symbolData.itemIdentifier, 0, false, false, y, i, shouldTurnOnExperience));
						}
					}

				}
			}
		}

	    private void clearSavedSymbols(ResultSet resultSet)
	    {
	        for (int i = 0; i < resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions().Length; i++)
	        {
	            for (int y = 0; y < resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions()[0].Length; y++)
	            {
	                savedSymbols[i][y] = EMPTY_SYMBOL;
	            }
	        }
	    }

		private void ModifyResultCopy(ResultSet resultSetCopy)
	    {
	        ResultSymbolData[][] symbols = resultSetCopy.actualSymbolsArray.getResultSymbolsWithinDimensions();
	        for (int i = 0; i < symbols.Length; i++)
	        {
	            for (int y = 0; y < symbols[0].Length; y++)
	            {
	                string symbolName = savedSymbols[i][y];
	                bool shouldSticky = !symbolName.Equals(EMPTY_SYMBOL);
	                ResultSymbolData symbolData = resultSetCopy.actualSymbols[i][y];
	                if (shouldSticky)
	                {
	                    // A symbol already carrying sticky data is skipped, so one spin never
	                    // attaches two sticky entries to it.
	                    if (!checkIfHasSideExperience(symbolData))
	                    {
	                        // The original id is taken before the identifier is overwritten, so it
	                        // holds the landed symbol's id. The sprite swap and animation change
	                        // flags are set for every overlaid cell.
	                        symbolData.AddSideExperienceData(new StickySymbolsSideExperienceSymbolData(false, symbolName, getSymbolIdByName(symbolData.itemIdentifier), true, true, y, i, shouldTurnOnExperience));
	                        symbolData.itemIdentifier = symbolName;
	                        symbolData.symbolIdentifier = getSymbolIdByName(symbolData.itemIdentifier);
	                    }
	                }
	            }
	        }
	    }

		private bool checkIfHasSideExperience(ResultSymbolData parentSymbol)
		{
			List<ISideExperienceSymbolData> data = parentSymbol.sideExperiences;
			// Only the type tag is checked. Any sticky entry counts, whether it came from
			// recording or from overlaying.
			ISideExperienceSymbolData symbolData = data.Find((a) => a.type == SideExperienceDataType.STICKY_SYMBOLS_EXPERIENCE);
			return symbolData != null;
		}

		private int getSymbolIdByName(string symbolName)
		{
			// Ids come from the height configuration's lookup by item id. The result is the
			// integer id of that entry.
			SymbolDimensions symbolDimensions = machineSettings.HEIGHT_CONFIGURATION.getSymbolDimensionByItemId(symbolName);
			return (int)symbolDimensions.symbolIdentifier;
		}

		private void addSymbolsForRespinSideExperience(ResultSet resultSetCopy)
		{
			string symbolIdentifier = machineSettings.data.sideExperiencesConfiguration.respinSymbolToTurnTo;
			// A null or empty respin symbol turns the conversion off, and isRespinningTriggered
			// stays false.
			if (symbolIdentifier == null || symbolIdentifier.Equals(String.Empty))
			{
				return;
			}
			ResultSymbolData[][] symbols = resultSetCopy.actualSymbolsArray.getResultSymbolsWithinDimensions();
			for (int i = 0; i < savedSymbols.Length; i++)
			{
				for (int y = 0; y < savedSymbols[0].Length; y++)
				{
					if (!savedSymbols[i][y].Equals(EMPTY_SYMBOL))
					{
						// Only the numeric symbol id changes. The item identifier keeps the sticky
						// symbol's name.
						resultSetCopy.actualSymbols[i][y].symbolIdentifier = getSymbolIdByName(symbolIdentifier);
					}
				}
			}
			isRespinningTriggered = true;
		}

		public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet)
		{
			if (shouldRespin)
			{
				// Records again after evaluation, so symbols that qualify in the calculated result
				// are added to savedSymbols for the next spin.
				saveStickyState(resultSet);
			}
	        if (shouldRespin)
	        {
	            if (spentTotalBet > 0)
	            {
	                // The per-line bet is integer division of the spent bet by the line count. For
	                // example, 500 over 25 lines gives 20. Spins with nothing spent keep the last
	                // value.
	                stickySymbolsBet = (int)(spentTotalBet/(int)machineSettings.NUMBER_OF_LINES);
	            }
	        }
			if (isRespinningTriggered)
			{
				// Re-evaluates the converted result with the real per-line bet and line count to
				// get the line win for the respin conversion.
				SpinResult currentSpinResult = calculator.calculate(resultSet, stickySymbolsBet, (int)machineSettings.NUMBER_OF_LINES, new Jackpot(sackWin, lineCount, sackWin), resultSet.SackWin);
				if (currentSpinResult.lineWinAmount > 0)
				{
					ResultSymbolData[][] symbols = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();
					for (int i = 0; i < savedSymbols.Length; i++)
					{
						for (int y = 0; y < savedSymbols[0].Length; y++)
						{
							if (!savedSymbols[i][y].Equals(EMPTY_SYMBOL))
							{
								StickySymbolsSideExperienceSymbolData activeData = null;
								// If a symbol carries several sticky entries, the last one found
								// receives the win.
								foreach (ISideExperienceSymbolData symbolData in symbols[i][y].sideExperiences)
								{
	                                if (symbolData.type.Equals(SideExperienceDataType.STICKY_SYMBOLS_EXPERIENCE))
	                                {
	                                    activeData = symbolData as StickySymbolsSideExperienceSymbolData;
	                                }
								}

							    if (activeData != null)
							    {
	                                // Each remembered cell gets the full line win of the spin, not
	                                // a share of it. The director then clears the big win type for
	                                // any entry with a positive win.
	                                activeData.winAmount = currentSpinResult.lineWinAmount;
							    }
							}
						}
					}
				}
			}
			if (shouldTurnOnExperience)
			{
				// The reset happens after the win is written, so this spin's data is complete
				// before the state is cleared.
				turnOffExperience();
			}
		}

	    private void turnOffExperience()
	    {
	        isRespinningTriggered = false;
	        shouldTurnOnExperience = false;
	        shouldRespin = false;
	        hasBecameSticky = false;
	        hasSwitchedToRespinning = false;
	        // Setting this makes the next spin reallocate and clear savedSymbols, so no symbol
	        // carries over into a new run.
	        setupRespinSideExperience = true;
	        currentLeftSpins = 0;
	    }
	}
}
