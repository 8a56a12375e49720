namespace MelriRia
{
	/// <summary>
	/// The outcome of a gamble: the amount bet and the amount won (GambleResult).
	/// </summary>
	public interface IGambleResult
	{
		long bet { get; set; }
		long winAmount { get; set; }
	}
}
