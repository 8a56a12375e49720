namespace MelriRia
{
	/// <summary>
	/// Marks a line-win scaling component (LineWinScaleUp, LineWinScaleDown); it declares no members.
	/// </summary>
	public interface ILineWinScale
	{
	}
}
