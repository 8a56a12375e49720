using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The stage settings component that every machine object carries beside its MachineSettings.
	/// </summary>
	public class MachineStageSettings : MonoBehaviour
	{
	}
}
