namespace MelriRia
{
	/// <summary>
	/// A machine's default spin settings, as OddService holds them; none of its values are read
	/// yet.
	/// </summary>
	public class SpinSettings
	{
	}
}
