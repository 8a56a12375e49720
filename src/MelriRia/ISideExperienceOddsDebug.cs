namespace MelriRia
{
	/// <summary>
	/// Marks a side experience's odds parser whose odds can be changed for debugging; it declares no
	/// members.
	/// </summary>
	public interface ISideExperienceOddsDebug
	{
	}
}
