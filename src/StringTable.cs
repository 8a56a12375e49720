/// <summary>
/// The reel tables' hidden strings. They are not decoded: each one is an opaque key made from its
/// number.
/// </summary>
public static class StringTable
{
	public static string Get(int index)
	{
		return "st" + index;
	}
}
