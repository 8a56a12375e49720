using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Keeps the screens that are open, in the order they opened; a screen leaves when it closes.
	/// </summary>
	public class ScreenManager
	{
		private static ScreenManager _sharedManager;

		private readonly List<Screen> screens = new List<Screen>();

		public static ScreenManager sharedManager()
		{
			if (_sharedManager == null)
			{
				_sharedManager = new ScreenManager();
			}
			return _sharedManager;
		}

		public void pushScreen(Screen screen)
		{
			screens.RemoveAll(open => open == null);
			screens.Add(screen);
			screen.onClose += popScreen;
		}

		private void popScreen(Screen screen)
		{
			screens.Remove(screen);
		}
	}
}
