using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The Panda screen announcing a newly unlocked stage; closeButton holds its close button
	/// (AIPlayer presses it).
	/// </summary>
	public class PandaStageUnlockScreen : MonoBehaviour
	{
		public GameObject closeButton;
	}
}
