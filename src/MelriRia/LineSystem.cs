namespace MelriRia
{
	/// <summary>
	/// The machine's pay-line system, which Machine creates when it builds its view.
	/// </summary>
	public class LineSystem
	{
	}
}
