/*
 * Turns a received symbol grid into a SpinResult with money amounts, special-feature flags and a
 * big-win tier. calculate first pays bonus, scatter, jackpot and mystery box symbols by how many
 * appear anywhere, then evaluates regular wins in the mode chosen at construction: match-any runs
 * along both grid directions, paylines, or ways. The flying sack amount and payout thresholds are
 * copied in last, and calculateWinType sets the tier from the ratio of win to total stake. The Add
 * methods let later steps add bonus, sack or side experience amounts to an existing result and
 * re-tier it.
 */
using System.Collections.Generic;
using UnityEngine;
using MelriRia;
using System;

/**
 * Calculates the spin results obtained from the network. Most of the calculation is serverside, the only calculation that is done here is the monetary prize.
 * This is also where the generators are located.
 **/
public class SpinResultsCalcualtor
{
    IPayTable paytable;
    BonusScoreGenerator bonusGenerator;
    FixedOptionBonusScoreGenerator fixedBonusGenerator;
    LineDefinitions lineDefinitions;
    /// <summary>
    /// Symbol ids that never form regular wins; calculate pays them by count, and checkWays and
    /// checkMatchAny skip them.
    /// </summary>
    List<int> specialSymbols;
    MachineTableDimensions machineDimensions;
    BonusConfiguration bonusConfig;
    CalculationType calculationType;
    /// <summary>
    /// When true, a special-symbol count above the column count is clamped to the column count
    /// before the paytable row is chosen.
    /// </summary>
    bool limitSpecialSymbolToOneReel = true; 

    public SpinResultsCalcualtor(IPayTable paytable, int lowestBonusDenomination, BonusConfiguration bonusConfig, MachineTableDimensions machineDimensions, MachineTableType machineTableType, CalculationType calculationType = CalculationType.LINES)
    {
        this.paytable = paytable;
        this.bonusConfig = bonusConfig;
        this.calculationType = calculationType;
        lineDefinitions = new LineDefinitions(machineTableType);
        specialSymbols = new List<int>();
        specialSymbols.Add((int)OddsData.SYMBOLS.BONUS);
        specialSymbols.Add((int)OddsData.SYMBOLS.SCATTER);
        specialSymbols.Add((int)OddsData.SYMBOLS.JACKPOT);
        specialSymbols.Add((int)OddsData.SYMBOLS.MYSTERY_BOX);
        bonusGenerator = new BonusScoreGenerator(lowestBonusDenomination, bonusConfig.minBonusValue, bonusConfig.maxBonusValue);
        // fixedBonusGenerator stays null unless fixed-option bonuses are configured, and calculate
        // reads it only in that case.
        if (bonusConfig.fixedOptionBonus)
        {
            fixedBonusGenerator = new FixedOptionBonusScoreGenerator(bonusConfig.fixedOptionBonusType);
        }
        this.machineDimensions = machineDimensions;
    }

    /// <summary>
    /// Runs the main constructor first, then overrides the clamping flag it left at true.
    /// </summary>
    public SpinResultsCalcualtor(IPayTable paytable, int lowestBonusDenomination, BonusConfiguration bonusConfig, MachineTableDimensions machineDimensions, MachineTableType machineTableType, bool limitSpecialSymbolToOneReel, CalculationType calculationType = CalculationType.LINES) : this(paytable, lowestBonusDenomination, bonusConfig, machineDimensions, machineTableType, calculationType)
    {
        this.limitSpecialSymbolToOneReel = limitSpecialSymbolToOneReel;
    }

    ///<summary>Used by the side experiences in order to modify the payTable.</summary>
    public void setPayTable(IPayTable newPayTable)
    {
        this.paytable = newPayTable;
    }

    /**
     * Calculates the spin result.
     * @param resultSet The result set recieved from the network.
     * @param bet the current bet.
     * @param numberOfLines the current number of lines.
     * @param jackpot The jackpot of the machine, to give the win will be different depending on the amount of special symbols rolled.
     * @param sackWin if any flying sack was won.
     * @return returns a spinreasult object containing all the relevant information.
     **/
    public SpinResult calculate(ResultSet resultSet, int bet, int numberOfLines, IJackpot jackpot, FlyingSackGenerator.SackWin sackWin)
    {
        // Same as the full overload with special wins enabled.
        return calculate(resultSet, bet, numberOfLines, jackpot, sackWin, true);
    }

    ///<summary>
    ///Calculates the spin result.
    ///@param resultSet The result set recieved from the network.
    ///@param bet the current bet.
    ///@param numberOfLines the current number of lines.
    ///@param jackpot The jackpot of the machine, to give the win will be different depending on the amount of special symbols rolled.
    /// @param sackWin if any flying sack was won.
    /// @param useSpecialWins - whether or not to apply special wins
    /// @return returns a spinreasult object containing all the relevant information.
    ///</summary>
    public SpinResult calculate(ResultSet resultSet, int bet, int numberOfLines, IJackpot jackpot, FlyingSackGenerator.SackWin sackWin, bool useSpecialWins)
    {
        SpinResult resultWin = new SpinResult(resultSet);
        resultWin.bet = bet;
        resultWin.lines = numberOfLines;

        if (useSpecialWins)
        {
            //Special Symbols: BONUS, SCATTER, JACKPOT, MYSTERY_BOX
            foreach (OddsData.SYMBOLS specialSymbol in specialSymbols)
            {
                //Check how many of the special symbol are rolled
                int countSpecialSymbolsRolled = 0;
                List<Vector2> specialSymbolPositions = new List<Vector2>();
                // The first index of actualSymbols is the column, and each column is scanned only
                // to its own reel length, so reels of different heights are counted correctly.
                for (int i = 0; i < resultSet.actualSymbols.Length; i++)
                {
                    for (int j = 0; j < machineDimensions.reelLengths[i]; j++)
                    {
                        if (resultSet.actualSymbols[i][j].symbolIdentifier == (int)specialSymbol)
                        {
                            countSpecialSymbolsRolled++;
                            specialSymbolPositions.Add(new Vector2(i, j));
                        }
                    }
                }               

                //Limit the count to the number of reels
                if (limitSpecialSymbolToOneReel && machineDimensions.numOfColumns < countSpecialSymbolsRolled)
                {
                    // Example: 5 columns and 7 scatters give a count of 5, so paytable index 4 is
                    // used.
                    countSpecialSymbolsRolled = machineDimensions.numOfColumns;
                }

                // if a special symbol is rolled
                if (0 < countSpecialSymbolsRolled)
                {
                    // Counts start at 1 but paytable indexes at 0, so three symbols read
                    // values[2].
                    int arrayRowNumber = countSpecialSymbolsRolled - 1;
                    //an array where each index relates to the amount of symbols gotten, a payout is specified inside.
                    foreach (PayTableValue data in paytable.tableData[specialSymbol])
                    {
                        // Each paytable entry for the symbol is handled on its own; an entry too
                        // short for this count is only logged and skipped while the others still
                        // pay.
                        if (arrayRowNumber < data.values.Length)
                        {
                            //Check how many of the special symbols are rolled, if greater than 0, we have a win.
                            if (0 < countSpecialSymbolsRolled)
                            {
                                // A BET_MULTIPLIER entry adds modifier times bet straight to the
                                // win. A SPECIAL entry instead triggers the symbol's feature,
                                // and its modifier is read per symbol as free spins, bonus
                                // multiplier, jackpot factor or mystery box value.
                                long modifier = data.values[arrayRowNumber];

                                // Example: modifier 5 at bet 10 adds 50 to both totals; this
                                // branch does not require a positive modifier, so a zero entry
                                // adds nothing.
                                if (data.type == PayTableValue.PayTableValueType.BET_MULTIPLIER)
                                {
                                    resultWin.winAmount += (modifier * bet);
                                    resultWin.lineWinAmount += (modifier * bet);
                                }
                                else if (0 < modifier && data.type == PayTableValue.PayTableValueType.SPECIAL)
                                {
                                    WinningSymbolsCombination specialWin = new WinningSymbolsCombination(0, specialSymbolPositions, modifier, specialSymbol);
                                    // A jackpot's win is added below, only when the jackpot pays at this bet.
                                    if (specialSymbol != OddsData.SYMBOLS.JACKPOT)
                                    {
                                        resultWin.addSpecialWin(specialWin);
                                        resultWin.hasSpecailSymbols = true;
                                    }

                                    // if scatter we need to add extra freespins
                                    if (specialSymbol == OddsData.SYMBOLS.SCATTER)
                                    {
                                        resultWin.hasScatter = true;
                                        // Assigned rather than added, so if several SPECIAL
                                        // entries pay, the last one processed sets the free spins.
                                        resultWin.freeSpins = (int)modifier;
                                    }
                                    // if bonus symbol, calculate the bonus score
                                    else if (specialSymbol == OddsData.SYMBOLS.BONUS)
                                    {
                                        BonusResult bonusResult = new BonusResult();
                                        if (!bonusConfig.fixedOptionBonus)
                                        {
                                            // Only the score is drawn here; bonusWin stays unset
                                            // until AddBonusScoreToWinResult computes it from the
                                            // score it receives and this multiplier.
                                            bonusResult.bonusScore = bonusGenerator.GenerateBonusScore();
                                        }
                                        else
                                        {
                                            bonusResult.bonusScore = fixedBonusGenerator.GenerateBonusScore();
                                        }
                                        bonusResult.bonusMultiplier = (int)modifier;
                                        resultWin.hasBonus = true;
                                        resultWin.bonusResult = bonusResult;
                                    }
                                    // if jackpot symbol, add jackpot to win amount
                                    else if (specialSymbol == OddsData.SYMBOLS.JACKPOT)
                                    {
                                        // The zero-based count index is passed; a result of zero
                                        // or less leaves the jackpot unflagged and unpaid.
                                        long tempJackpotWin = jackpot.getWinAmountByNumOfMatches(arrayRowNumber);

                                        if(tempJackpotWin > 0)
                                        {
                                            resultWin.addSpecialWin(specialWin);
                                            resultWin.hasSpecailSymbols = true;
                                            resultWin.jackpotType = jackpot.JackpotType;
                                            resultWin.hasJackpot = true;
                                            // The modifier is halved as a float before scaling,
                                            // and the cast truncates: a jackpot of 1000 with
                                            // modifier 3 gives 1500, with modifier 1 gives 500.
                                            long jackpotWinMultiplied = (long)(tempJackpotWin * (modifier / 2f));
                                            resultWin.jackpotWin = jackpotWinMultiplied;
                                            resultWin.winAmount += jackpotWinMultiplied;
                                        }
                                    }
                                    else if (specialSymbol == OddsData.SYMBOLS.MYSTERY_BOX)
                                    {
                                        // Sized from the total stake, bet times lines; its Result
                                        // is both stored as the mystery box win and added to
                                        // winAmount.
                                        MysteryBoxResult mysteryResult = new MysteryBoxResult(bet * numberOfLines, (int)modifier);
                                        resultWin.mysteryBoxWin = mysteryResult.Result;
                                        resultWin.hasMysteryBox = true;

                                        resultWin.winAmount += mysteryResult.Result;
                                    }
                                }
                            }
                        }
                        else
                        {
                            Debug.LogError("Paytable for " + specialSymbol.ToString() + ", Array out of bounds. Array Length: " + arrayRowNumber);
                        }
                    }
                }
                // Copied only when special wins are evaluated, and set again on every special
                // symbol pass.
                if (resultSet.hasRespin)
                {
                    resultWin.hasRespin = true;
                }
            }
        }

        if (calculationType == CalculationType.MATCH_ANY)
        {
            // Horizontal and vertical runs are collected as zero-amount wins; the money is
            // computed below per cell.
            checkMatchAny(resultSet, ref resultWin, true);
            checkMatchAny(resultSet, ref resultWin, false);
            List<Vector2> alreadyReceivedWin = new List<Vector2>();
            List<WinningSymbolsCombination> winsToCheck = resultWin.lineWinsList;
            long amountToAdd = 0;
            // Each distinct cell pays once, even when it lies in both a horizontal and a vertical
            // win, at bet times the paytable value at index 0 for the symbol in that cell. A wild
            // cell is priced as WILD, not as the run's symbol.
            foreach (WinningSymbolsCombination win in winsToCheck)
            {
                foreach (Vector2 spot in win.winningSymbols)
                {
                    int column = (int)spot.x;
                    int row = (int)spot.y;
                    if (!alreadyReceivedWin.Contains(spot))
                    {
                        alreadyReceivedWin.Add(spot);
                        OddsData.SYMBOLS symbol = (OddsData.SYMBOLS)resultWin.resultSet.actualSymbols[column][row].symbolIdentifier;
                        long multiplier = paytable.getPayTableValue(symbol, PayTableValue.PayTableValueType.BET_MULTIPLIER, 0);
                        long amountWon = bet * multiplier;
                        amountToAdd += amountWon;
                    }
                }
            }
            resultWin.lineWinAmount += amountToAdd;
            resultWin.winAmount += amountToAdd;
        }
        else if (calculationType != CalculationType.WAYS)
        {
            //evaluate each line, to check if any of the lines from numOfLines has a win
            for (int i = 0; i < numberOfLines; i++)
            {
                Vector2[] line = lineDefinitions.lines[i];
                int lineSymbolValue = resultSet.actualSymbols[(int)line[0].x][(int)line[0].y].symbolIdentifier;
                // A wild in the first cell lets the line adopt the first non-wild symbol that
                // follows.
                bool checkSymbolChange = (lineSymbolValue == (int)OddsData.SYMBOLS.WILD);

                // Counts matches after the first cell, so the run covers this count plus one
                // cells.
                int sameValueSymbolCount = 0;
                for (int j = 1; j < machineDimensions.numOfColumns; j++)
                {
                    int currentPosAlongLine = resultSet.actualSymbols[(int)line[j].x][(int)line[j].y].symbolIdentifier;

                    bool equalsCurrentLineSymbolValue = (currentPosAlongLine == lineSymbolValue);
                    bool isWild = (currentPosAlongLine == (int)OddsData.SYMBOLS.WILD);
                    bool isSpecialSymbol = isSpecialSymbolWinLess(currentPosAlongLine);
                    bool isSymbolCombination = false;

                    //For symbol combination odds games
                    if (paytable.combinationConfiguration.hasSymbolCombination)
                    {
                        bool isCurrentLineValueCombination = paytable.combinationConfiguration.symbolsCombinationsCollection.Contains((OddsData.SYMBOLS)currentPosAlongLine);
                        bool isLastLineWasValueCombination = paytable.combinationConfiguration.symbolsCombinationsCollection.Contains((OddsData.SYMBOLS)lineSymbolValue);
                        if (isCurrentLineValueCombination && isLastLineWasValueCombination)
                        {
                            isSymbolCombination = true;
                        }
                    }

                    // A cell continues the run if it is a wild, the line's symbol, or any symbol
                    // while the line is still all wilds, unless it is special; two
                    // combination-collection symbols continue it regardless. Example: WILD, WILD,
                    // A, A, B ends with symbol A and a count of 3, covering four cells.
                    if (((isWild || equalsCurrentLineSymbolValue || checkSymbolChange) && !isSpecialSymbol) || isSymbolCombination)
                    {
                        sameValueSymbolCount++;
                        //if we are checking against a low value symbol, after a special symbol was rolled, then we need to check against the current value
                        if (checkSymbolChange && !isWild)
                        {
                            lineSymbolValue = currentPosAlongLine;
                            checkSymbolChange = false;
                        }
                    }                  
                    else
                    {
                        break;
                    }
                }

                // A line whose symbol is special, such as a scatter in the first cell, pays
                // nothing here, since specials were paid by count above; a line of only wilds is
                // looked up as WILD.
                if (!isSpecialSymbolWinLess(lineSymbolValue))
                {
                    // The count itself is the paytable index, so a run of four cells (count 3)
                    // reads index 3.
                    long multiplierChosen = paytable.getPayTableValue((OddsData.SYMBOLS)lineSymbolValue, PayTableValue.PayTableValueType.BET_MULTIPLIER, sameValueSymbolCount);
                    long winAmount = multiplierChosen * bet;

                    bool hasSymbolCombination = paytable.combinationConfiguration.hasSymbolCombination;

                    if (hasSymbolCombination)
                    {
                        bool isCombination = isCombinationWin(resultSet, lineSymbolValue, sameValueSymbolCount, line);
                        if (isCombination)
                        {
                            // A mixed run of combination symbols replaces the regular amount with
                            // the combination table's value, looked up under the first entry of
                            // symbolPayData.
                            multiplierChosen = paytable.combinationConfiguration.getPayTableValue(paytable.combinationConfiguration.symbolPayData[0].symbolIdentifier, PayTableValue.PayTableValueType.BET_MULTIPLIER, sameValueSymbolCount);
                            winAmount = multiplierChosen * bet;
                        }
                    }

                    // Zero means the run is unpaid at this length, so no line win is recorded.
                    if (0 != winAmount)
                    {
                        List<Vector2> winningSymbolsOnReel = new List<Vector2>(10);
                        // Inclusive bound: the first cell plus sameValueSymbolCount matches.
                        for (int k = 0; k <= sameValueSymbolCount; k++)
                        {
                            winningSymbolsOnReel.Add(line[k]);
                        }
                        WinningSymbolsCombination win = new WinningSymbolsCombination(i, winningSymbolsOnReel, winAmount, (OddsData.SYMBOLS)lineSymbolValue);

                        resultWin.addLineWin(win);
                        resultWin.winAmount += winAmount;
                        resultWin.lineWinAmount += winAmount;
                    }
                }
            }
        }
        else
        {
            checkWays(resultSet, resultWin, bet);
        }


        // The sack amount scales with sack value, lines and bet but is not added to winAmount
        // here; AddFlyingSackToSpinResult is the step that adds a sack amount to the total.
        if (sackWin != null && sackWin.winAmount > 0)
        {
            resultWin.flyingSackWinAmount = (long)sackWin.winAmount * (long)numberOfLines * bet;
            resultWin.sackWinType = sackWin.sackType;
        }
        else
        {
            resultWin.flyingSackWinAmount = 0;
            resultWin.sackWinType = SackWinType.NONE;
        }

        resultWin.lowPayoutThreshold = paytable.lowPayoutThreshold;
        resultWin.highPayoutThreshold = paytable.highPayoutThreshold;
        // Runs last so the tier reflects every amount added above.
        resultWin = (SpinResult)calculateWinType(bet, numberOfLines, resultWin);
        return resultWin;
    }

    ///<summary>
    ///Check if the given symbol is a special symbol
    ///</summary>
    bool isSpecialSymbolWinLess(int symbol)
    {
        // Same four ids as specialSymbols; WILD is not special here.
        bool isBonus = symbol == (int)OddsData.SYMBOLS.BONUS;
        bool isScatter = symbol == (int)OddsData.SYMBOLS.SCATTER;
        bool isJackpot = symbol == (int)OddsData.SYMBOLS.JACKPOT;
        bool isMystery = symbol == (int)OddsData.SYMBOLS.MYSTERY_BOX;

        return isBonus || isScatter || isJackpot || isMystery;
    }

    ///<summary>
    /// Calculate the type of win by the multiplier.
    ///</summary>
    ISpinResult calculateWinType(int bet, int numberOfLines, ISpinResult spinResult)
    {
        // Ratio of win to total stake. Example: bet 10 on 20 lines is 200, and a win of 3400 gives
        // 17, a mega win. Below 8 the existing bigWinType is left unchanged. With a zero stake the
        // float division gives infinity for any positive win, which ranks as ultra.
        float actualBet = bet * numberOfLines;
        float multiplier = spinResult.winAmount / actualBet;
        if (24 <= multiplier)
        {
            spinResult.bigWinType = BIG_WIN_TYPE.ULTRA_WIN;
        }
        else if (16 <= multiplier)
        {
            spinResult.bigWinType = BIG_WIN_TYPE.MEGA_WIN;
        }
        else if (8 <= multiplier)
        {
            spinResult.bigWinType = BIG_WIN_TYPE.BIG_WIN;
        }
        return spinResult;

    }

    /// <summary>
    /// Needs the bonusResult that calculate creates for a paid BONUS. Example: score 50, multiplier
    /// 3 and bet 10 give a bonus win of 1500, added to winAmount before the tier is recomputed.
    /// </summary>
    public ISpinResult AddBonusScoreToWinResult(int bonusScore, ISpinResult spinResult)
    {
        BonusResult tempBonus = spinResult.bonusResult;
        tempBonus.bonusScore = bonusScore;
        tempBonus.bonusWin = (long)tempBonus.bonusScore * (long)tempBonus.bonusMultiplier * spinResult.bet;
        spinResult.winAmount += tempBonus.bonusWin;
        spinResult = calculateWinType(spinResult.bet, spinResult.lines, spinResult);
        return spinResult;
    }

    /// <summary>
    /// Only re-tiers the result from its current winAmount, for use after a side experience has
    /// changed the amount.
    /// </summary>
    public void AddSideExperienceWinResult(ISpinResult spinResult)
    {
        spinResult = calculateWinType(spinResult.bet, spinResult.lines, spinResult);
    }
    /// <summary>
    /// Replaces the stored sack amount, adds it to winAmount and re-tiers; calling it twice adds
    /// the amount twice.
    /// </summary>
    public ISpinResult AddFlyingSackToSpinResult(long flyingSackWin, ISpinResult spinResult)
    {
        spinResult.flyingSackWinAmount = flyingSackWin;
        spinResult.winAmount += spinResult.flyingSackWinAmount;
        spinResult = calculateWinType(spinResult.bet, spinResult.lines, spinResult);
        return spinResult;
    }

    /// <summary>
    /// Each symbol id is evaluated once per call, starting at the first column where the scan meets
    /// it, and specials are skipped. Its cells in that column plus any wilds start the position
    /// list; checkWaysMatch extends the list and returns the money won, which is summed into
    /// winAmount here.
    /// </summary>
    void checkWays(ResultSet resultSet, SpinResult resultWin, int bet, int startColumn = 0)
    {
        long tempTotalWinMultiplier = 0;
        List<int> alreadyCheckedSymbols = new List<int>();
        for (int column = startColumn; column < machineDimensions.numOfColumns; column++)
        {
            for (int row = 0; row < machineDimensions.reelLengths[column]; row++)
            {
                List<Vector2> tempPosInidices = new List<Vector2>();

                int symbolIndex = resultSet.actualSymbols[column][row].symbolIdentifier;

                if (specialSymbols.Contains(symbolIndex) && symbolIndex != (int)OddsData.SYMBOLS.WILD)
                {
                    continue;
                }

                // alreadyCheckedSymbols spans all columns, so a symbol met in column 0 is not
                // evaluated again from column 1.
                if (alreadyCheckedSymbols.Contains(symbolIndex))
                {
                    continue;
                }
                else
                {
                    alreadyCheckedSymbols.Add(symbolIndex);
                    for (int checkRow = 0; checkRow < machineDimensions.reelLengths[column]; checkRow++)
                    {
                        int potentialWinSymbolIndex = resultSet.actualSymbols[column][checkRow].symbolIdentifier;
                        if (potentialWinSymbolIndex == symbolIndex || potentialWinSymbolIndex == (int)OddsData.SYMBOLS.WILD)
                        {
                            tempPosInidices.Add(new Vector2(column, checkRow));
                        }
                    }
                }


                // Line wins and lineWinAmount are added inside checkWaysMatch; only winAmount is
                // updated here.
                long tempWinAmount = checkWaysMatch(symbolIndex, column, resultSet, resultWin, bet, tempPosInidices);
                if (tempWinAmount != 0)
                {
                    tempTotalWinMultiplier += tempWinAmount;
                }
            }
        }
        resultWin.winAmount += tempTotalWinMultiplier;
    }

    /// <summary>
    /// The way count is the product of matching cells (symbol or wild) over consecutive reels.
    /// Columns before the start column are multiplied in first, so if one of them holds neither the
    /// symbol nor a wild the product becomes 0 and nothing pays. Example on 5 reels with matches 2,
    /// 1, 3, 0: the product is 6, three reels match, index 2 is read, and the win is modifier times
    /// bet times 6.
    /// </summary>
    long checkWaysMatch(int currSymbol, int column, ResultSet resultSet, SpinResult resultWin, int bet, List<Vector2> tempPosIndices)
    {
        long amountToAdd = 0;
        int symbolCountPerReel = 1;
        int symbolMatchCount = 0;

        if (column > 0)
        {
            for (int j1 = 0; j1 < column; j1++)
            {
                int symbolCountPerReel2 = 0;
                for (int i2 = 0; i2 < machineDimensions.reelLengths[j1]; i2++)
                {
                    int symbolNumber = resultSet.actualSymbols[j1][i2].symbolIdentifier;
                    if (symbolNumber == (int)OddsData.SYMBOLS.WILD || symbolNumber == currSymbol)
                    {
                        tempPosIndices.Add(new Vector2(j1, i2));
                        symbolCountPerReel2++;
                    }
                }
                symbolMatchCount++;
                symbolCountPerReel *= symbolCountPerReel2;
            }
        }

        if(symbolMatchCount != column)
        {
            return 0;
        }

        for (int i = column; i < machineDimensions.numOfColumns; i++)
        {
            // checkForSpecificMatch also records matching positions, skipping ones already listed,
            // so the start column's cells are not added twice.
            int symbolMatchAmount = checkForSpecificMatch(currSymbol, i, resultSet, tempPosIndices);
            if (symbolMatchAmount > 0)
            {
                symbolMatchCount++;
                symbolCountPerReel *= symbolMatchAmount;
                // A run through every reel pays here, because no missing reel ever reaches the
                // else branch.
                if (symbolMatchCount == machineDimensions.numOfColumns && symbolCountPerReel > 0)
                {
                    if (currSymbol == (int)OddsData.SYMBOLS.WILD)
                    {
                        // A ways run of only wilds is priced as LOW0.
                        currSymbol = (int)OddsData.SYMBOLS.LOW0;
                    }
                    long waysModifier = paytable.getPayTableValue((OddsData.SYMBOLS)currSymbol, PayTableValue.PayTableValueType.BET_MULTIPLIER, symbolMatchCount - 1);
                    long amountWon = waysModifier * bet * symbolCountPerReel;
                    WinningSymbolsCombination win = new WinningSymbolsCombination(0, tempPosIndices, amountWon, (OddsData.SYMBOLS)currSymbol);
                    resultWin.addLineWin(win);
                    resultWin.lineWinAmount += amountWon;
                    amountToAdd += amountWon;
                }
            }
            else
            {
                // The first reel without a match ends the run; it pays only if the paytable has a
                // positive value for that length.
                if(symbolCountPerReel > 0)
                {
                    if(currSymbol == (int)OddsData.SYMBOLS.WILD)
                    {
                        currSymbol = (int)OddsData.SYMBOLS.LOW0;
                    }
                    long waysModifier = paytable.getPayTableValue((OddsData.SYMBOLS)currSymbol, PayTableValue.PayTableValueType.BET_MULTIPLIER, symbolMatchCount - 1);
                    if(0 < waysModifier)
                    {
                        long amountWon = waysModifier * bet * symbolCountPerReel;
                        WinningSymbolsCombination win = new WinningSymbolsCombination(0, tempPosIndices, amountWon, (OddsData.SYMBOLS)currSymbol);
                        resultWin.addLineWin(win);
                        resultWin.lineWinAmount += amountWon;
                        amountToAdd += amountWon;
                    }
                }           
                break;
            }
        }
        
        return amountToAdd;
    }

    /// <summary>
    /// Counts the cells in one column that hold the symbol or a wild; zero ends a ways run.
    /// </summary>
    int checkForSpecificMatch(int currSymbol, int column, ResultSet resultSet, List<Vector2> tempPosIndices)
    {
        int totalMatch = 0;
        for (int row = 0; row < machineDimensions.reelLengths[column]; row++)
        {
            int matchingSymbol = resultSet.actualSymbols[column][row].symbolIdentifier;
            if (matchingSymbol == currSymbol || matchingSymbol == (int)OddsData.SYMBOLS.WILD)
            {
                totalMatch++;

                if (!tempPosIndices.Contains(new Vector2(column, row)))
                {
                    tempPosIndices.Add(new Vector2(column, row));
                }
            }
        }
        return totalMatch;
    }

    /// <summary>
    /// Finds runs of one regular symbol, with wilds standing in for any symbol, along each group.
    /// With the flag true a group is one outer array of actualSymbols walked by its inner index;
    /// otherwise it is one row index walked across the outer arrays. Runs at least as long as the
    /// symbol's positive MIN_MATCH value are added as zero-amount wins, and calculate prices them.
    /// </summary>
    void checkMatchAny(ResultSet resultSet, ref SpinResult resultWin, bool checkingRowsHorizontally)
    {
        // -1 is a sentinel for no symbol, not an id from specialSymbols; it also fills the extra
        // step past the end.
        int specialSymbol = -1;
        for (int symbolGroup = 0; symbolGroup < (checkingRowsHorizontally ? resultSet.actualSymbols.Length : machineDimensions.numOfRows); symbolGroup++)
        {
            int lastSymbol = specialSymbol;
            int lastIndex = -1;
            int wildStart = -1;
            int wildEnd = -1;
            int groupLength = checkingRowsHorizontally ? resultSet.actualSymbols[symbolGroup].Length : resultSet.actualSymbols.Length;
            // Runs one step past the end with the sentinel so a run reaching the last cell is
            // still closed and checked.
            for (int symbolOnReel = 0; symbolOnReel <= groupLength; symbolOnReel++)
            {
                int currentSymbol = specialSymbol;
                if (symbolOnReel < groupLength)
                {
                    currentSymbol = checkingRowsHorizontally ? resultSet.actualSymbols[symbolGroup][symbolOnReel].symbolIdentifier : resultSet.actualSymbols[symbolOnReel][symbolGroup].symbolIdentifier;
                }

                //Update Wild parameters:
                if (currentSymbol == (int)OddsData.SYMBOLS.WILD)
                {
                    // wildStart is the first wild not yet used up by a run; wildEnd is where the
                    // current unbroken wild stretch began, and it is cleared on any non-wild at
                    // the end of the step.
                    if (wildStart == -1)
                    {
                        wildStart = symbolOnReel;
                    }
                    if (wildEnd == -1)
                    {
                        wildEnd = symbolOnReel;
                    }
                }

                //When not on a special symbol, start a new sequence if none is running or only wilds were seen so far:
                if (!specialSymbols.Contains(currentSymbol) && (lastIndex == -1 || (lastSymbol == (int)OddsData.SYMBOLS.WILD && currentSymbol != specialSymbol)))
                {
                    // Leading wilds keep being taken as the run's symbol until the first regular
                    // symbol replaces them, while wildStart still remembers where they began.
                    lastIndex = symbolOnReel;
                    lastSymbol = currentSymbol;
                }
                else if (lastSymbol != currentSymbol && currentSymbol != (int)OddsData.SYMBOLS.WILD)
                {
                    // A run ends at a different non-wild symbol; its start includes any leading
                    // wilds, and matchCount spans from there to the cell before this one.
                    int minOfStartPos = lastIndex;
                    if (wildStart != -1)
                    {
                        minOfStartPos = Mathf.Min(lastIndex, wildStart);
                    }
                    int matchCount = symbolOnReel - minOfStartPos;
                    if (!specialSymbols.Contains(lastSymbol) && lastSymbol != specialSymbol)
                    {
                        long minAmountToMatch = paytable.getPayTableValue((OddsData.SYMBOLS)lastSymbol, PayTableValue.PayTableValueType.MIN_MATCH, 0);
                        if (minAmountToMatch <= matchCount && minAmountToMatch > 0)
                        {
                            List<Vector2> positions = new List<Vector2>();
                            for (int j = 0; j < matchCount; ++j)
                            {
                                int counterAlongSymbols = j + minOfStartPos;
                                if (checkingRowsHorizontally)
                                {
                                    positions.Add(new Vector2(symbolGroup, counterAlongSymbols));
                                }
                                else
                                {
                                    positions.Add(new Vector2(counterAlongSymbols, symbolGroup));
                                }
                            }

                            WinningSymbolsCombination win = new WinningSymbolsCombination(0, positions, 0, (OddsData.SYMBOLS)lastSymbol);
                            resultWin.addLineWin(win);
                        }                       
                    }

                    // Wilds right before the breaking symbol are shared: they end this run and
                    // also lead the next. Example with A, WILD, WILD, B, B and a minimum of 3: A,
                    // WILD, WILD wins with 3, then at the sentinel WILD, WILD, B, B wins with 4.
                    // This relies on wildEnd being cleared only at the end of the step.
                    if (wildEnd != -1){
                        wildStart = wildEnd;
                    }else{
                        wildStart = -1;
                    }
                    // After the sentinel or a special symbol, tracking starts over, so wilds
                    // before a special symbol never join a later run.
                    if (lastSymbol == specialSymbol || specialSymbols.Contains(currentSymbol)){
                        wildStart = -1;
                        wildEnd = -1;
                        lastIndex = -1;
                        lastSymbol = -1;
                    }else{
                        lastIndex = symbolOnReel;
                        lastSymbol = currentSymbol;
                    }

                }

                if (currentSymbol != (int)OddsData.SYMBOLS.WILD)
                {
                    wildEnd = -1;
                }
            }
        }
    }

    /// <summary>
    /// True when every cell of the counted run is a combination-collection symbol or a wild but
    /// they are not all one symbol plus wilds. Example with a collection of A and B: A, B, A is a
    /// combination, while A, WILD, A is not, being a plain same-symbol run. A count of 0 gives
    /// false.
    /// </summary>
    bool isCombinationWin(ResultSet resultSet, int currentPosAlongLine, int sameValueSymbolCount, Vector2[] line)
    {
        bool foundCombination = false;
        if (sameValueSymbolCount > 0)
        {
            bool hasAllSameSymbolsExceptWild = true;
            OddsData.SYMBOLS symbol = (OddsData.SYMBOLS)currentPosAlongLine;

            //for all the relevant lines check for the same symbols
            for (int i = 0; i <= sameValueSymbolCount; i++)
            {
                if (resultSet.actualSymbols[(int)line[i].x][(int)line[i].y].symbolIdentifier != (int)symbol &&
                    resultSet.actualSymbols[(int)line[i].x][(int)line[i].y].symbolIdentifier != (int)OddsData.SYMBOLS.WILD)
                {
                    hasAllSameSymbolsExceptWild = false;
                    break;
                }
            }

            //for all the relevant lines check for the combination symbol
            bool hasAllCombinationSymbols = true;
            for (int i = 0; i <= sameValueSymbolCount; i++)
            {
                OddsData.SYMBOLS combinationSymbol = (OddsData.SYMBOLS)resultSet.actualSymbols[(int)line[i].x][(int)line[i].y].symbolIdentifier;
                bool isContaintedInCollection = paytable.combinationConfiguration.symbolsCombinationsCollection.Contains(combinationSymbol);
                if (!isContaintedInCollection && combinationSymbol != OddsData.SYMBOLS.WILD)
                {
                    hasAllCombinationSymbols = false;
                    break;
                }
            }

            foundCombination = hasAllCombinationSymbols && !hasAllSameSymbolsExceptWild;
        }

        return foundCombination;
    }
}
