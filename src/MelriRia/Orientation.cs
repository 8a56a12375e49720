namespace MelriRia
{
	/// <summary>
	/// The direction in which a progress bar fills.
	/// </summary>
	public enum Orientation
	{
		HORIZONTAL,
		VERTICAL
	}
}
