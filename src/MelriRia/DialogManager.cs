using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class DialogManager
	{
		public const string ALERT_DIALOG_TYPE = "ALERT_DIALOG_TYPE";
		public const string EXIT_DIALOG_NAME = "EXIT_DIALOG_NAME";
		public const string PURCHASE_ALERT = "PURCHASE_ALERT";

		public Dialog displayAlert(string text, string text2, string text3, string text4) { throw new NotImplementedException(); }
		public Dialog displayDialog(string text, string text2, string text3, string text4, string text5) { throw new NotImplementedException(); }
		public static DialogManager sharedManager() { throw new NotImplementedException(); }
	}
}
