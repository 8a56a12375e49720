namespace MelriRia
{
	/// <summary>
	/// The service that spins a machine for Machine (SpinService, CascadingSpinService): it makes the
	/// spin results, adds bonus, flying-sack and free-spin outcomes to them, and runs the gamble.
	/// </summary>
	public interface ISpinService
	{
		long LastWinAmount { get; }
		IPayTable getPayTable { get; }
		int lineNumberScoreFactor { get; set; }

		ISpinResult addBonusToSpinResult(int bonusScore);
		ISpinResult addFlyingSackToSpinResult(bool didCatchSack, long win);
		ISpinResult addFreeSpinsToSpinResult(int freeSpins);
		void addInitialSideExperienceData(ResultSet result);
		ISpinResult decreaseFreeSpinsFromSpinResult(int freeSpins);
		IGambleResult gamble(float odds, long bet);
		int getCurrentFreeSpins();
		ResultSet getResultSet(int columns, int rows);
		bool hasFollowUpSpin();
		bool isFollowUpSpinScatter();
		void setPlayer(IPlayer player);
		ISpinResult spin(int bet, int lines);
	}
}
