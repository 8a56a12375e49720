namespace MelriRia
{
	/// <summary>
	/// The player's Facebook data that FacebookManager reads and writes on login (implemented by Player).
	/// </summary>
	public interface IFacebookData
	{
		string getFacebookID();
		void setDidConnectToFB(bool didConnectToFB);
		void setFacebookID(string fbid);
	}
}
