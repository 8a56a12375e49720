namespace MelriRia
{
	/// <summary>
	/// The tier of a spin's big win. Challenge parameters give it as a number, so the values are
	/// fixed.
	/// </summary>
	public enum BIG_WIN_TYPE
	{
		NONE = 0,
		BIG_WIN = 1,
		MEGA_WIN = 2,
		ULTRA_WIN = 3
	}
}
