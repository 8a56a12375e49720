using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Lobby state kept on a scene object for the session: the lobby page the player was on and
	/// the featured machine, with the default used when none was chosen.
	/// </summary>
	public class PandaSlotsLobbyPersistentData : MonoBehaviour
	{
		public string defaultFeaturedMachine;
		public int m_currentPage;

		private string _featuredMachine;

		/// <summary>
		/// The featured machine chosen this session; the default until one is chosen.
		/// </summary>
		public string featuredMachine
		{
			get { return _featuredMachine ?? defaultFeaturedMachine; }
			set { _featuredMachine = value; }
		}
	}
}
