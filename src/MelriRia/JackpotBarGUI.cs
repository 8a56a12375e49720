using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The machine GUI's jackpot bar, which shows whether the current bet is eligible for the jackpot.
	/// </summary>
	public class JackpotBarGUI : MonoBehaviour
	{
		public bool IsEligible;

		/// <summary>
		/// The banner shown while the bet is eligible, and the one shown while it is not.
		/// </summary>
		public GameObject eligibleBanner;
		public GameObject notEligibleBanner;

		public void ChangeEligibilityStatus(bool isEligible)
		{
			IsEligible = isEligible;
			eligibleBanner.SetActive(isEligible);
			notEligibleBanner.SetActive(!isEligible);
		}
	}
}
