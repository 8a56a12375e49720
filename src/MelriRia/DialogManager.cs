using UnityEngine;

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

		/// <summary>
		/// The alert view with the title, the message and one button.
		/// </summary>
		public Dialog displayAlert(string title, string message, string buttonText, string resourceRequestTag)
		{
			Dialog dialog = createDialog(ALERT_DIALOG_TYPE, resourceRequestTag);
			if (dialog != null)
			{
				dialog.setTexts(title, message, buttonText, null);
			}
			return dialog;
		}

		/// <summary>
		/// The named dialog view with the message and two buttons; null when there is no such view.
		/// </summary>
		public Dialog displayDialog(string dialogName, string message, string button1Text, string button2Text, string resourceRequestTag)
		{
			Dialog dialog = createDialog(dialogName, resourceRequestTag);
			if (dialog != null)
			{
				dialog.setTexts(null, message, button1Text, button2Text);
			}
			return dialog;
		}

		private Dialog createDialog(string dialogName, string resourceRequestTag)
		{
			GameObject prefab = ResourceManager.sharedManager.LoadPrefab(dialogName, resourceRequestTag);
			if (prefab == null)
			{
				LogManager.sharedManager.LogError("No dialog view named " + dialogName);
				return null;
			}
			return Object.Instantiate(prefab).GetComponent<Dialog>();
		}
	}
}
