namespace MelriRia
{
	/// <summary>
	/// The kind of a BonusResultEntry.
	/// </summary>
	public enum BonusResultEntryType
	{
		COIN
	}
}
