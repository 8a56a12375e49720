namespace MelriRia
{
	/// <summary>
	/// The scenes that Machine loads for the big, mega and ultra win screens when a machine uses
	/// scenes instead of screens.
	/// </summary>
	public static class BigWinData
	{
		public const string BIG_WIN_SCREEN_SCENE_PACK = "BigWinScreenScenePack";
		public const string MEGA_WIN_SCREEN_SCENE_PACK = "MegaWinScreenScenePack";
		public const string ULTRA_WIN_SCREEN_SCENE_PACK = "UltraWinScreenScenePack";
	}
}
