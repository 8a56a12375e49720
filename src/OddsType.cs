/// <summary>
/// Which odds a machine spins with (OddService): its regular odds, odds the server sends to
/// override them, its free-spin odds, or additional odds; server data names them by these names.
/// </summary>
public enum OddsType
{
	RegularSpinsOdds,
	OverridingOdds,
	FreeSpinsOdds,
	AdditionalOdds
}
