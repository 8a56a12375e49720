namespace MelriRia
{
	/// <summary>
	/// One challenge rule (big wins, bonus score, flying sacks, genie, symbol collection) to which
	/// ChallengeManager routes spin events; it tracks the progress towards its target.
	/// </summary>
	public interface IChallenge
	{
		float ChallengeProgress { get; }
		bool IsChallengeComplete { get; }
		int accumulated { get; set; }

		void handleResultSet(ResultSet result);
		void handleSpinResult(ISpinResult result);
		void handleSpinResultOnBonusEnd(ISpinResult result);
		void handleSpinResultOnFlyingSackEnd(ISpinResult result);
	}
}
