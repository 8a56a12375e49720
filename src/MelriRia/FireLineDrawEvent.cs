namespace MelriRia
{
	/// <summary>
	/// Names a fire line drawing that LineDrawer.startSquareAnimation draws, such as the square
	/// around a reel during a scatter build-up.
	/// </summary>
	public enum FireLineDrawEvent
	{
		FIRE_LINE_DRAW_SCATTER_BUILDUP
	}
}
