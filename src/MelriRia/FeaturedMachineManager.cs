using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Asks the server which machine the lobby features (when GameConfig's
	/// HAS_FEATURED_MACHINE_FROM_SERVER is set), keeps its name and reports it through onSuccess.
	/// </summary>
	public class FeaturedMachineManager : MonoBehaviour
	{
		private static FeaturedMachineManager _instance;

		public static bool wasDestroyed;

		public string FeaturedMachineName;
		public Action<string> onSuccess;

		public static FeaturedMachineManager instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new GameObject("FeaturedMachineManager").AddComponent<FeaturedMachineManager>();
					wasDestroyed = false;
				}
				return _instance;
			}
		}

		private void OnDestroy()
		{
			wasDestroyed = true;
		}

		public void getFeaturedMachineFromServer(Player player) { throw new NotImplementedException(); }
	}
}
