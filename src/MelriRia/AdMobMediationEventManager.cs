using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Listens to the AdMob mediation's events; AppEnvironment creates it when GameConfig's
	/// USE_EXPERIMENTAL_ADMOB_MEDIATION is set. No ad network is linked.
	/// </summary>
	public class AdMobMediationEventManager : MonoBehaviour
	{
		public static void Create()
		{
			new GameObject("AdMobMediationEventManager").AddComponent<AdMobMediationEventManager>();
		}
	}
}
