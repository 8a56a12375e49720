namespace MelriRia
{
	/// <summary>
	/// Keys of the native strings read with Native.GetString (the race side experience's prefab
	/// name).
	/// </summary>
	public enum e_LocalizationKeys
	{
		RACE_PREFAB_NAME
	}
}
