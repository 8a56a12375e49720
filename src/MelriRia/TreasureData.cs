namespace MelriRia
{
	/// <summary>
	/// The treasure a bonus card shows (ICard.Display); none of its values are read yet.
	/// </summary>
	public class TreasureData
	{
	}
}
