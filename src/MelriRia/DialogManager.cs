using System;

namespace MelriRia
{
	/// <summary>
	/// Shows the game's alerts (one button) and dialogs (two buttons) and returns the Dialog so the
	/// caller can set what its buttons do.
	/// </summary>
	public class DialogManager
	{
		public const string ALERT_DIALOG_TYPE = "AlertDialog";
		public const string EXIT_DIALOG_NAME = "ExitDialog";
		public const string PURCHASE_ALERT = "Purchase Alert";

		private static DialogManager _sharedManager;

		public static DialogManager sharedManager()
		{
			if (_sharedManager == null)
			{
				_sharedManager = new DialogManager();
			}
			return _sharedManager;
		}

		public Dialog displayAlert(string title, string message, string buttonText, string resourceRequestTag) { throw new NotImplementedException(); }
		public Dialog displayDialog(string dialogName, string message, string button1Text, string button2Text, string resourceRequestTag) { throw new NotImplementedException(); }
	}
}
