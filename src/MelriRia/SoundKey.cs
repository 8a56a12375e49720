namespace MelriRia
{
	/// <summary>
	/// Keys under which SoundManager.playEffectAndBlockForInterval blocks repeats of a sound.
	/// </summary>
	public static class SoundKey
	{
		public const string DEFAULT = "default";
	}
}
