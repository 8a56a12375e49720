/*
 * Supplies the game's texts through SmartLocalization's LanguageManager and keeps a list of
 * supported language codes, which holds only the default code. GetTextValue and LoadedLanguage are
 * not linked: texts come from whatever language the library has loaded, and LoadedLanguage only
 * holds what ChangeLanguage last recorded.
 */
using System.Collections.Generic;
using System.Globalization;
using SmartLocalization;

namespace MelriRia
{
	/// <summary>
	/// The game's texts in the loaded language, through SmartLocalization. The game ships its texts
	/// in one language, the default one.
	/// </summary>
	public class LocalizationManager
	{
		public const string LOCALIZATION_NOTIFICATION_HEADER_OFFLINE_01 = "notification_header_offline_01";
		public const string LOCALIZATION_NOTIFICATION_HEADER_ONLINE_01 = "notification_header_online_01";
		public const string LOCALIZATION_NOTIFICATION_HEADER_ONLINE_02 = "notification_header_online_02";
		public const string LOCALIZATION_NOTIFICATION_HEADER_ONLINE_03 = "notification_header_online_03";
		public const string LOCALIZATION_NOTIFICATION_HEADER_ONLINE_04 = "notification_header_online_04";
		public const string LOCALIZATION_NOTIFICATION_HEADER_ONLINE_05 = "notification_header_online_05";
		public const string LOCALIZATION_NOTIFICATION_HEADER_ONLINE_06 = "notification_header_online_06";
		public const string LOCALIZATION_NOTIFICATION_BODY_OFFLINE_01 = "notification_body_offline_01";
		public const string LOCALIZATION_NOTIFICATION_BODY_OFFLINE_09 = "notification_body_offline_09";
		public const string LOCALIZATION_NOTIFICATION_BODY_ONLINE_01 = "notification_body_online_01";
		public const string LOCALIZATION_NOTIFICATION_BODY_ONLINE_02 = "notification_body_online_02";
		public const string LOCALIZATION_NOTIFICATION_BODY_ONLINE_03 = "notification_body_online_03";
		public const string LOCALIZATION_NOTIFICATION_BODY_ONLINE_04 = "notification_body_online_04";
		public const string LOCALIZATION_NOTIFICATION_BODY_ONLINE_05 = "notification_body_online_05";
		public const string LOCALIZATION_NOTIFICATION_BODY_ONLINE_06 = "notification_body_online_06";
		public const string LOCALIZATION_NOTIFICATION_BODY_ONLINE_07 = "notification_body_online_07";
		public const string LOCALIZATION_NOTIFICATION_BODY_ONLINE_08 = "notification_body_online_08";

		/// <summary>
		/// The language code the game falls back to (ResourceManager's default).
		/// </summary>
		private static readonly string DEFAULT_LANGUAGE = A.j.afs(94115);

		/// <summary>
		/// Static initialisers run in textual order, so DEFAULT_LANGUAGE is already set when this
		/// constructor fills supportedLanguages; if this line were moved above it, the list would
		/// hold null instead.
		/// </summary>
		private static readonly LocalizationManager _sharedManager = new LocalizationManager();

		private readonly List<string> supportedLanguages = new List<string> { DEFAULT_LANGUAGE };

		public static LocalizationManager sharedManager
		{
			get { return _sharedManager; }
		}

		/// <summary>
		/// Null until ChangeLanguage is first called.
		/// </summary>
		public string LoadedLanguage { get; private set; }

		public string GetTextValue(string key)
		{
			return LanguageManager.Instance.GetTextValue(key);
		}

		/// <summary>
		/// The device language's English name, e.g. "English".
		/// </summary>
		public string GetSystemLanguageEnglishName()
		{
			CultureInfo culture = CultureInfo.CurrentUICulture;
			// The invariant culture names no real language, so it is reported as English.
			if (culture.Equals(CultureInfo.InvariantCulture))
			{
				return "English";
			}
			// Only the language part is kept, so the region is dropped: "fr-FR" becomes "fr",
			// which gives "French".
			return CultureInfo.GetCultureInfo(culture.TwoLetterISOLanguageName).EnglishName;
		}

		public bool IsLanguageSupported(string languageCode)
		{
			// This is an exact, case-sensitive match, so a code that differs only in letter case
			// counts as unsupported.
			return supportedLanguages.Contains(languageCode);
		}

		public void ChangeLanguage(string languageCode)
		{
			// This only records the code; LanguageManager keeps serving texts in its own current
			// language.
			LoadedLanguage = languageCode;
		}
	}
}
