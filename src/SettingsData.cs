/*
 * Persists the mute flag through PlayerPreferencesWriter as 1 or 0.
 */
using System;
using PreviewLabs;

public class SettingsData
{
	public bool mute;
	
	public static readonly String MUTE_SETTING_TAG = "MUTE_SETTING_TAG";
	
	public void save() {
		PlayerPreferencesWriter.SetInt(MUTE_SETTING_TAG, mute ? 1 : 0);
		PlayerPreferencesWriter.Save();		
	}

	public void load () {
		// With no stored key, mute keeps its current value, which is false on a new instance.
		if (PlayerPreferencesWriter.HasKey(MUTE_SETTING_TAG)) {
			mute = (PlayerPreferencesWriter.GetInt(MUTE_SETTING_TAG) == 1) ? true : false;
		}
	}
}
