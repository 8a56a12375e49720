using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// A dialog shown by DialogManager; the caller sets what its first and second buttons do.
	/// A press closes the dialog, then runs the button's action.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class Dialog : MonoBehaviour
	{
		public Action onButton1Press;
		public Action onButton2Press;

		public tk2dTextMesh titleText;
		public tk2dTextMesh messageText;
		public tk2dUIItem button1;
		public tk2dUIItem button2;
		public tk2dTextMesh button1Text;
		public tk2dTextMesh button2Text;

		void Awake()
		{
			button1.OnClick += onButton1;
			button2.OnClick += onButton2;
		}

		/// <summary>
		/// Shows the texts, each looked up as a localization key first; a button without a text is
		/// hidden, and so is a missing title.
		/// </summary>
		public void setTexts(string title, string message, string button1Label, string button2Label)
		{
			if (titleText != null)
			{
				titleText.gameObject.SetActive(title != null);
				titleText.text = localized(title);
			}
			messageText.text = localized(message);
			button1Text.text = localized(button1Label);
			button2.gameObject.SetActive(button2Label != null);
			button2Text.text = localized(button2Label);
		}

		private static string localized(string key)
		{
			if (key == null)
			{
				return string.Empty;
			}
			string text = LocalizationManager.sharedManager.GetTextValue(key);
			return string.IsNullOrEmpty(text) ? key : text;
		}

		private void onButton1()
		{
			close(onButton1Press);
		}

		private void onButton2()
		{
			close(onButton2Press);
		}

		private void close(Action buttonAction)
		{
			GetComponent<Screen>().Close();
			if (buttonAction != null)
			{
				buttonAction();
			}
		}
	}
}
