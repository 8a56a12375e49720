namespace MelriRia
{
	/// <summary>
	/// A machine background component that swaps the background for free spins and puts it back
	/// afterwards.
	/// </summary>
	public interface IBackgroundChanger
	{
		void ChangeBackground();
		void RestoreBackground();
	}
}
