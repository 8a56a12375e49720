using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The machine's display of its progressive jackpots: each jackpot's amount, and whether the
	/// current bet makes it active (MachineGUI).
	/// </summary>
	public class ProgressiveJackpotsGUI : MonoBehaviour
	{
		/// <summary>
		/// The bronze, silver and gold amounts, in that order.
		/// </summary>
		public tk2dTextMesh[] amountLabels = new tk2dTextMesh[3];

		/// <summary>
		/// The bronze, silver and gold marks, shown while the bet reaches the tier.
		/// </summary>
		public GameObject[] activeMarks = new GameObject[3];

		public void setProgressiveJackpotAmount(eJackpotType jackpotType, long amount)
		{
			amountLabels[(int)jackpotType - (int)eJackpotType.BRONZE].text = Tools.getNumericFormatString(amount);
		}

		public void setProgressiveJackpotStatus(eJackpotType jackpotType, bool isActive)
		{
			activeMarks[(int)jackpotType - (int)eJackpotType.BRONZE].SetActive(isActive);
		}
	}
}
