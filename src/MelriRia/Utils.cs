namespace MelriRia
{
	/// <summary>
	/// SFXLOOP is the number of extra repeats of a sticky symbol's sound on machines whose settings
	/// turn normalSoundLoop on (StickySymbolsAnimationController).
	/// </summary>
	public static class Utils
	{
		public static int SFXLOOP;
	}
}
