/*
 * Keeps the persisted mute setting and applies it to the global audio volume: 0 when muted, 1
 * otherwise.
 */
using PreviewLabs;

public class GameSettingsManager {
	public static GameSettingsManager instance;
	private SettingsData m_Data;
	
	public GameSettingsManager() {
		m_Data = new SettingsData();
		m_Data.load();
		if (m_Data.mute) {
			UnityEngine.AudioListener.volume = 0;
		} else {
			UnityEngine.AudioListener.volume = 1;
		}
	}
	
	/// <summary>
	/// Creates the instance on the first call, which also loads the settings and sets the volume.
	/// </summary>
	public static GameSettingsManager sharedManager()
	{
		if(instance == null)
		{
			instance = new GameSettingsManager();
		}
		
		return instance;
	}
	
	public void toggleMute() {
		m_Data.mute = !m_Data.mute;
		if(m_Data.mute) {
			UnityEngine.AudioListener.volume = 0;
		} else {
			UnityEngine.AudioListener.volume = 1;
		}
		
		// Saved after every toggle, so the choice survives restarts.
		m_Data.save();
	}
	
	public bool getMuteSetting() {
		return m_Data.mute;
	}
}
