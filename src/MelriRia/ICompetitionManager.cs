namespace MelriRia
{
	/// <summary>
	/// Marks a manager of a player competition (RaceManager); it declares no members.
	/// </summary>
	public interface ICompetitionManager
	{
	}
}
