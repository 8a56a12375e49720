namespace MelriRia
{
	/// <summary>
	/// The source of a machine's odds for the spin services (OddService): the odds in force for the
	/// spin counters, the flying-sack odds, and the side experiences' odds parsers.
	/// </summary>
	public interface IOddsService
	{
		void IncrementSpin();
		void addSideExperienceParser(ISideExperienceOdds sideExperienceOddsToAdd);
		OddsTypeData getCurrentOdds(SpinCounters spinCounters, bool inFreeSpins);
		string getOddsId();
		FlyingSackData getSackOdds();
		void pollOdds(IPlayer player, int lines);
	}
}
