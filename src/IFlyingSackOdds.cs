/// <summary>
/// The default odds, spacing and win range of the flying sack and diamond prizes
/// (implemented by MelriRia.FlyingSackOdds), read by FlyingSackData and OddsTypeData.
/// </summary>
public interface IFlyingSackOdds
{
	int DEFAULT_DIAMOND_MAX_WIN { get; }
	int DEFAULT_DIAMOND_MIN_WIN { get; }
	int DEFAULT_FLYING_SACK_MAX_WIN { get; }
	int DEFAULT_FLYING_SACK_MIN_WIN { get; }
	int DEFAULT_ODDS_DIAMOND { get; }
	int DEFAULT_ODDS_FLYING_SACK { get; }
	int DEFAULT_SPINS_BETWEEEN_DIAMOND { get; }
	int DEFAULT_SPINS_BETWEEEN_FLYING_SACK { get; }
}
