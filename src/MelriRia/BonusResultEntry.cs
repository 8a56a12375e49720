namespace MelriRia
{
	/// <summary>
	/// One result of a bonus game (e.g. the coins one pick pays); for a COIN entry the value is an
	/// int.
	/// </summary>
	public class BonusResultEntry
	{
		public BonusResultEntryType EntryType;
		public object EntryValue;
	}
}
