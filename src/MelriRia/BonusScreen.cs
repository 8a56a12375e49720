using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The bonus screen of a machine; Machine loads its prefab by this name under the machine's
	/// tag.
	/// </summary>
	public class BonusScreen : MonoBehaviour
	{
		public const string BONUS_SCREEN_PREFAB_NAME = "BonusScreen";
	}
}
