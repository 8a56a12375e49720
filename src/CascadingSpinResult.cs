/*
 * Holds the outcome of one cascade step of a spin as a mutable record behind ISpinResult, with its
 * result type fixed to CASCADE. It is built either from a bare ResultSet or by copying the fields
 * of another spin result. Callers then fill or change fields through the public setters and append
 * wins with addLineWin and addSpecialWin. getReportTotalBetAmount works out the staked amount for
 * the end-of-spin report from bet, lines and the free-spin flag.
 */
using System.Collections.Generic;
using UnityEngine;
using MelriRia;

public class CascadingSpinResult : ISpinResult
{
	/// <summary>
	/// Only the constructors set this, through the private setter, and both set CASCADE, so it
	/// never changes after construction.
	/// </summary>
	private SPIN_RESULT_TYPE _spinResultType;
	private ResultSet _resultSet;
	private long _winAmount;
	private long _score;
	private int _bet;
	private int _lines;
	private bool _isFreeSpin;
	private long _lineWinAmount;
	private long _flyingSackWinAmount;
	private List<WinningSymbolsCombination> _lineWinsList;
	private List<WinningSymbolsCombination> _specialWins;
	private string _odds_id;
	private bool _hasSpecailSymbols;
	private BIG_WIN_TYPE _bigWinType;
	private int _freeSpins;
	private bool _hasLevelUp;
	private long _levelUpAmount;
	private BonusResult _bonusResult;
	private bool _hasBonus;
	private bool _hasCascade;
	private bool _isLastInSequence;
	private bool _hasJackpot;
	private long _jackpotWin;
	private bool _hasMysteryBox;
	private long _mysteryBoxWin;
	private SackWinType _sackWinType;
	private int _lowPayoutThreshold;
	private int _highPayoutThreshold;
	private long _sideExperincesWins;
	private bool _hasRespin;
	private bool _hasScatter;
	private eJackpotType _jackpotType;

	/// <summary>
	/// Sets only the type and the result set, and every other field keeps its default. lineWinsList
	/// and specialWins are therefore null until assigned, and must be set before addLineWin or
	/// addSpecialWin is called.
	/// </summary>
	public CascadingSpinResult(ResultSet resultSet)
	{
		spinResultType = SPIN_RESULT_TYPE.CASCADE;
		this.resultSet = resultSet;
	}

	/// <summary>
	/// Copies win data and flags from an earlier result so it can go on as a cascade step. bet,
	/// lines, isFreeSpin, odds_id, levelUpAmount and sideExperincesWins are not copied and start at
	/// 0, false or null.
	/// </summary>
	public CascadingSpinResult(ISpinResult spinResult)
	{
		spinResultType = SPIN_RESULT_TYPE.CASCADE;
		resultSet = spinResult.resultSet;
		winAmount = spinResult.winAmount;
		lineWinAmount = spinResult.lineWinAmount;
		// The list references returned by the source are stored as they are, with no new list made
		// here, so adding a win appends to that same list object.
		lineWinsList = spinResult.lineWinsList;
		specialWins = spinResult.specialWins;
		hasSpecailSymbols = spinResult.hasSpecailSymbols;
		hasScatter = spinResult.hasScatter;
		hasRespin = spinResult.hasRespin;
		bigWinType = spinResult.bigWinType;
		freeSpins = spinResult.freeSpins;
		hasLevelUp = spinResult.hasLevelUp;
		bonusResult = spinResult.bonusResult;
		hasBonus = spinResult.hasBonus;
		hasJackpot = spinResult.hasJackpot;
		jackpotWin = spinResult.jackpotWin;
		hasMysteryBox = spinResult.hasMysteryBox;
		mysteryBoxWin = spinResult.mysteryBoxWin;
		sackWinType = spinResult.sackWinType;
		flyingSackWinAmount = spinResult.flyingSackWinAmount;
		// The cascade flags start cleared whatever the source holds, and are left for the caller
		// to set.
		hasCascade = false;
		isLastInSequence = false;
		lowPayoutThreshold = spinResult.lowPayoutThreshold;
		highPayoutThreshold = spinResult.highPayoutThreshold;
		score = spinResult.score;
		// The jackpot type is reset to REGULAR rather than copied from the source.
		jackpotType = eJackpotType.REGULAR;
	}

	public SPIN_RESULT_TYPE spinResultType
	{
		get { return _spinResultType; }
		private set { _spinResultType = value; }
	}

	public ResultSet resultSet
	{
		get { return _resultSet; }
		set { _resultSet = value; }
	}

	public long winAmount
	{
		get { return _winAmount; }
		set { _winAmount = value; }
	}

	public long score
	{
		get { return _score; }
		set { _score = value; }
	}

	public int bet
	{
		get { return _bet; }
		set { _bet = value; }
	}

	public int lines
	{
		get { return _lines; }
		set { _lines = value; }
	}

	public bool isFreeSpin
	{
		get { return _isFreeSpin; }
		set { _isFreeSpin = value; }
	}

	public long lineWinAmount
	{
		get { return _lineWinAmount; }
		set { _lineWinAmount = value; }
	}

	public long flyingSackWinAmount
	{
		get { return _flyingSackWinAmount; }
		set { _flyingSackWinAmount = value; }
	}

	public List<WinningSymbolsCombination> lineWinsList
	{
		get { return _lineWinsList; }
		set { _lineWinsList = value; }
	}

	public List<WinningSymbolsCombination> specialWins
	{
		get { return _specialWins; }		
		set { _specialWins = value; }
	}

	public string odds_id
	{
		get { return _odds_id; }
		set { _odds_id = value; }
	}

	public bool hasSpecailSymbols
	{
		get { return _hasSpecailSymbols; }
		set { _hasSpecailSymbols = value; }
	}

	public BIG_WIN_TYPE bigWinType
	{
		get { return _bigWinType; }
		set { _bigWinType = value; }
	}

	public int freeSpins
	{
		get { return _freeSpins; }
		set { _freeSpins = value; }
	}

	public bool hasLevelUp
	{
		get { return _hasLevelUp; }
		set { _hasLevelUp = value; }
	}

	public long levelUpAmount
	{
		get { return _levelUpAmount; }
		set { _levelUpAmount = value; }
	}

	public BonusResult bonusResult
	{
		get { return _bonusResult; }
		set { _bonusResult = value; }
	}

	public bool hasBonus
	{
		get { return _hasBonus; }
		set { _hasBonus = value; }
	}

	public bool hasCascade
	{
		get { return _hasCascade; }
		set { _hasCascade = value; }
	}

	public bool isLastInSequence
	{
		get { return _isLastInSequence; }
		set { _isLastInSequence = value; }
	}

	public bool hasJackpot
	{
		get { return _hasJackpot; }
		set { _hasJackpot = value; }
	}

	public long jackpotWin
	{
		get { return _jackpotWin; }
		set { _jackpotWin = value; }
	}

	public bool hasMysteryBox
	{
		get { return _hasMysteryBox; }
		set { _hasMysteryBox = value; }
	}

	public long mysteryBoxWin
	{
		get { return _mysteryBoxWin; }
		set { _mysteryBoxWin = value; }
	}

	public SackWinType sackWinType
	{
		get { return _sackWinType; }
		set { _sackWinType = value; }
	}

	public int lowPayoutThreshold
	{
		get { return _lowPayoutThreshold; }
		set { _lowPayoutThreshold = value; }
	}

	public int highPayoutThreshold
	{
		get { return _highPayoutThreshold; }
		set { _highPayoutThreshold = value; }
	}

	public long sideExperincesWins
	{
		get { return _sideExperincesWins; }
		set { _sideExperincesWins = value; }
	}

	public bool hasRespin
	{
		get { return _hasRespin; }
		set { _hasRespin = value; }
	}

	public bool hasScatter
	{
		get { return _hasScatter; }
		set { _hasScatter = value; }
	}

	public eJackpotType jackpotType
	{
		get { return _jackpotType; }
		set { _jackpotType = value; }
	}

	/// <summary>
	/// Example: a bet of 10 over 20 lines reports 200, while a free spin reports 0 whatever bet and
	/// lines hold.
	/// </summary>
	public int getReportTotalBetAmount()
	{
		if(isFreeSpin)
			return 0; // free spins are not counted as credits in end spin report
		return bet * lines;
	}
	/// <summary>
	/// Appends to the current lineWinsList, which must not be null at the time of the call.
	/// </summary>
	public void addLineWin(WinningSymbolsCombination lineWin)
	{
		lineWinsList.Add(lineWin);
	}

	public void addSpecialWin(WinningSymbolsCombination specialWin)
	{
		// Same rule as addLineWin, applied to specialWins.
		specialWins.Add(specialWin);
	}
}
