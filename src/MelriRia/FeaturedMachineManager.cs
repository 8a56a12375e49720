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
		private const string FEATURED_ROUTE = "featured";
		private const string MACHINE_FIELD = "machine";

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

		/// <summary>
		/// Asks the server for the featured machine; a named machine is kept and reported through
		/// onSuccess. A failed request or a reply with no machine changes nothing.
		/// </summary>
		public void getFeaturedMachineFromServer(Player player)
		{
			ServerRequest request = Reporter.getStandardServerRequest(player);
			request.sendRequest(FEATURED_ROUTE, delegate (ServerResponse response) {
				JSONObject json = new JSONObject(response.text);
				JSONObject machine = json.GetField(MACHINE_FIELD);
				if (!json.hasFieldOfType("success", JSONObject.Type.BOOL) || !json.GetField("success").b || machine == null || !machine.IsString || string.IsNullOrEmpty(machine.str))
				{
					return;
				}
				FeaturedMachineName = machine.str;
				if (onSuccess != null)
				{
					onSuccess(FeaturedMachineName);
				}
			}, delegate (ServerResponse response) {
				LogManager.sharedManager.Log("No featured machine from the server: " + response.error);
			});
		}
	}
}
