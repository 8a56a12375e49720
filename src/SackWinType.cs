/// <summary>
/// The flying sack won on a spin: none, the small sack or the big one. Challenge data gives it as
/// a number, so the order matters.
/// </summary>
public enum SackWinType
{
	NONE,
	SMALL,
	BIG
}
