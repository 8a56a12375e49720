using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class PandaSlotsLobbyPersistentData : MonoBehaviour
	{
		public string defaultFeaturedMachine;
		public string featuredMachine;
		public int m_currentPage;
	}
}
