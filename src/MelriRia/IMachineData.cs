namespace MelriRia
{
	/// <summary>
	/// A machine's stored data that the spin services read (MachineData): its current jackpot.
	/// </summary>
	public interface IMachineData
	{
		long Jackpot { get; }
	}
}
